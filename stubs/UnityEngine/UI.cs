// Stand-in for UnityEngine.UI's Text and Image: plain values, nothing drawn. Not Unity's code.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        /// <summary>Clamped to 0..1 on every write.</summary>
        public float fillAmount { get => fill; set => fill = Math.Max(0, Math.Min(1, value)); }
    }
}
