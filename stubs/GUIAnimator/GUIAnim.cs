// Stand-in for the GUI Animator library: an element that moves in (shows) and out (hides).
using System;
using UnityEngine;

public class GUIAnim : MonoBehaviour
{
    public enum ePosMove
    {
        MiddleCenter,
        LeftScreenEdge,
        RightScreenEdge
    }

    [Serializable]
    public class InAnimation
    {
        /// <summary>Where the element comes from; every place looks the same here.</summary>
        public ePosMove MoveFrom;
    }

    [Serializable]
    public class OutAnimation
    {
        /// <summary>Where the element leaves to; every place looks the same here.</summary>
        public ePosMove MoveTo;
    }

    public InAnimation m_MoveIn = new InAnimation();
    public OutAnimation m_MoveOut = new OutAnimation();

    private void Start()
    {
        if (GUIAnimSystem.Instance.m_AutoAnimation)
            MoveIn(GUIAnimSystem.eGUIMove.Self);
    }

    /// <summary>
    /// Shows the element, and with SelfAndChildren every GUIAnim below it.
    /// </summary>
    public void MoveIn(GUIAnimSystem.eGUIMove moveType)
    {
        Show(moveType, true);
    }

    /// <summary>
    /// Hides the element, and with SelfAndChildren every GUIAnim below it.
    /// </summary>
    public void MoveOut(GUIAnimSystem.eGUIMove moveType)
    {
        Show(moveType, false);
    }

    /// <summary>
    /// Puts the element back where its move in starts: off screen, hidden.
    /// </summary>
    public void Reset()
    {
        gameObject.SetActive(false);
    }

    private void Show(GUIAnimSystem.eGUIMove moveType, bool shown)
    {
        gameObject.SetActive(shown);
        if (moveType == GUIAnimSystem.eGUIMove.SelfAndChildren)
        {
            foreach (GUIAnim child in GetComponentsInChildren<GUIAnim>(true))
                child.gameObject.SetActive(shown);
        }
    }
}
