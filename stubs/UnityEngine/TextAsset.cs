// Stand-in for UnityEngine.TextAsset (outside code, not in the repository). A text file from Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string mText;

        public string text
        {
            get { return mText; }
        }
    }
}
