/// <summary>
/// Speakers of the cutscene dialogue. Conversation.Owner shows Mbah_Sugeng as "Mbah Sugeng" and
/// Unknown as "????".
/// </summary>
public enum Owner {
    Mbah_Sugeng,
    Unknown
}
