// Stand-in for TextMesh Pro, part of the Unity engine: the text label and the input validator's
// contract. Written from what the game's scripts call.
namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>
    /// The input field hands text and caret to Validate and takes both back, inserting nothing
    /// itself; a returned 0 rejects the character.
    /// </summary>
    public abstract class TMP_InputValidator : UnityEngine.Object
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
