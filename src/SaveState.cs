using System.Xml.Serialization;

public class SaveState
{
    public int stars;
    public float highscoreB;
    public bool volume = true;

    // this launch has started the sign-in; not saved, so that the next launch signs in again
    [XmlIgnore]
    public bool loggedIn;
}
