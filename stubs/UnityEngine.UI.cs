// Stand-in for Unity UI (UnityEngine.UI): the two widgets that the scripts set; nothing is drawn.
namespace UnityEngine.UI;

public class Text : Behaviour {
    public string text = "";
}

public class InputField : Behaviour {
    public string text = "";
}
