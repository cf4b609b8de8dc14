/*
 * Hand fan layout settings: resolution entries per aspect ratio, card sizes for each highlight
 * state, suit order and rotation.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hearts.Config
{
    [System.Serializable]
    public class FanConfig
    {
        public List<Resolution> resolutions;

        public CardSize normal;
        public CardSize hightLight;
        public CardSize nearHightLight;
        public CardSize noneHightLight;

        public List<string> orderSuits;

        public float rotation;

        /// <summary>
        /// Picks the entry with the largest aspect not above Camera.main's aspect; for example,
        /// entries 1.33, 1.77 and 2.0 with a 1.9 screen give 1.77. A screen narrower than every
        /// entry falls back to the last entry in list order, so the list must not be empty.
        /// </summary>
        public Resolution GetResolution()
        {
            float aspect = Camera.main.aspect;
            var resolution = resolutions.OrderByDescending(c => c.aspect).FirstOrDefault(c => c.aspect <= aspect);
            if (resolution == null)
            {
                resolution = resolutions.Last();
            }
            return resolution;
        }

        [System.Serializable]
        public class Resolution
        {
            public string name;
            public float aspect;
            public float radius;
            public float arc;
            public float offset;
            public float maxLen;
            public float sizeCard;
            public float maxPerCard;
            public float maxPerCardScale;
        }

        [System.Serializable]
        public class CardSize
        {
            public float vertical;
            public float horizontal;
            public float scaleFactor;
        }
    }
}
