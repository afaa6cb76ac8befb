// Stand-ins for the 2D Animation package's SpriteResolver and SpriteLibrary: the library that the
// host fills holds sprites by category and label; a resolver takes its sprite from the library on
// its object or a parent and gives it to the SpriteRenderer on its object.
using System.Collections.Generic;

namespace UnityEngine.Experimental.U2D.Animation
{
    public class SpriteLibrary : Behaviour
    {
        Dictionary<(string, string), Sprite> _sprites = new Dictionary<(string, string), Sprite>();

        public void AddOverride(Sprite sprite, string category, string label)
        {
            _sprites[(category, label)] = sprite;
        }

        internal Sprite GetSprite(string category, string label)
        {
            return _sprites.TryGetValue((category, label), out Sprite sprite) ? sprite : null;
        }
    }

    public class SpriteResolver : Behaviour
    {
        string _category, _label;

        public void SetCategoryAndLabel(string category, string label)
        {
            _category = category;
            _label = label;
        }

        public bool ResolveSpriteToSpriteRenderer()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                SpriteLibrary library = t.GetComponent<SpriteLibrary>();
                Sprite sprite = library == null ? null : library.GetSprite(_category, _label);
                if (sprite != null)
                {
                    GetComponent<SpriteRenderer>().sprite = sprite;
                    return true;
                }
            }
            return false;
        }
    }
}
