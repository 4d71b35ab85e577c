// Stands in for Unity's Graphic and MaskableGraphic (UnityEngine.UI): the base of Text and Image; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public bool raycastTarget { get; set; } = true;

        public virtual Material material { get; set; }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
