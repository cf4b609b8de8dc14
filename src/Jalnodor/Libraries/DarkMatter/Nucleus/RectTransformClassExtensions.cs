using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


namespace Jalnodor.Libraries.DarkMatter.Nucleus
{
    static public class RectTransformClassExtensions
    {
        /// <summary>
        /// Offsets default to (0,0) and (1,1) and are always passed as values, so the nullable
        /// overload always receives them.
        /// </summary>
        static public void SetAnchorsAndOffsets(
            this RectTransform rect,
            float AnchorPositionMinX,
            float AnchorPositionMinY,
            float AnchorPositionsMaxX,
            float AnchorPositionsMaxY,
            float OffsetPositionMinX = 0,
            float OffsetPositionMinY = 0,
            float OffsetPositionMaxX = 1,
            float OffsetPositionMaxY = 1)
        {
            SetAnchorsAndOffsets(
                rect,
                new Vector2(AnchorPositionMinX, AnchorPositionMinY),
                new Vector2(AnchorPositionsMaxX, AnchorPositionsMaxY),
                new Vector2(OffsetPositionMinX, OffsetPositionMinY),
                new Vector2(OffsetPositionMaxX, OffsetPositionMaxY));
        }

        static public void SetAnchorsAndOffsets(this RectTransform rect,
            Vector2 AnchorPositionMin,
            Vector2 AnchorPositionsMax,
            Vector2? OffsetPositionMin = null,
            Vector2? OffsetPositionMax = null)
        {
            rect.anchorMin = AnchorPositionMin;
            rect.anchorMax = AnchorPositionsMax;

            // A null offset falls back to the same defaults as the float overload, (0,0) and (1,1).
            rect.offsetMin = OffsetPositionMin ?? Vector2.zero;
            rect.offsetMax = OffsetPositionMax ?? Vector2.one;
        }


        static public void MakeFullSize(this RectTransform rect)
        {
            rect.anchorMin = new Vector2(0.0f, 0.0f);
            rect.anchorMax = new Vector2(1.0f, 1.0f);
            rect.offsetMin = rect.anchorMin;
            rect.offsetMax = rect.anchorMax;
            rect.localScale = Vector3.one;
        }

        /// <summary>
        /// returns the local Size of a recttransform, rectTransform.Rect is not recursive
        /// </summary>
        /// <returns>size of the rect transform itself alone</returns>
        static public Vector2 GetSize(this RectTransform rect)
        {
            // make a chain between canvas and this rect transform
            var pc = new List<RectTransform>();
       
            pc.Add(rect);
            // Walks up only while the parent's exact type is RectTransform. The walk stops early
            // at the first ancestor whose anchors coincide, because that ancestor's sizeDelta is
            // its real size.
            for (var pt = rect.parent; pt != null && pt.GetType() == (typeof(RectTransform)); pt = pt.parent)
            {
                var r = (RectTransform) pt;
                // Inserting at the front orders the chain from the outermost rect down to this
                // one.
                pc.Insert(0, r);

                if (r.anchorMax == r.anchorMin)
                {
                    break;
                }
            }

            var s = pc[0].sizeDelta;
            for (var i = 1; i < pc.Count; i++)
            {
                var item = pc[i];

                // Each child's size is the parent size scaled by the child's anchor span, plus its
                // sizeDelta. For example, a parent of 800x600, horizontal anchors 0..0.5 and
                // sizeDelta (-20, 0) give 380x600.
                s.x *= item.anchorMax.x - item.anchorMin.x;
                s.y *= item.anchorMax.y - item.anchorMin.y;

                s += item.sizeDelta;
            }

            return s;
        }
        
        /// <summary>
        ///  Returns End Rect Size
        /// </summary>
        /// <returns>size of the rect transform itself alone</returns>
        static public Vector2 LocalSize(this RectTransform rect)
        {
            // Measured from world corners, so the result is in world units and includes scale and
            // rotation, taken as the axis-aligned bounds.
            Rect worldRect = GetWorldRect(rect);
            return new Vector2(worldRect.width, worldRect.height);
        }

        /// <summary>
        ///  Returns End Rect Size x
        /// </summary>
        static public float LocalWidth(this RectTransform rect)
        {
            return LocalSize(rect).x;
        }
        /// <summary>
        ///  Returns End Rect Size y
        /// </summary>
        static public float LocalHeight(this RectTransform rect)
        {
            return LocalSize(rect).y;
        }

        static public RectTransform RectParent(this RectTransform rect)
        {
            // Null when there is no parent or the parent is a plain Transform.
            var parentTransform = rect.parent as RectTransform;

            return parentTransform;
        }


        /// <summary>
        /// Gets an accurate world rect that accounts for world rotation by calculating all four corners
        /// <para> * Rect x & y is marked as bottom left corner *</para>
        /// </summary>
        public static Rect GetWorldRect(this RectTransform rect)
        {
            // Takes the bounding box of all four corners. A rotated rect therefore gives its
            // axis-aligned bounds; for example, a 100x100 square turned 45° gives about 141x141.
            var fourCornersArray = new Vector3[4];
            rect.GetWorldCorners(fourCornersArray);
        
            float minX = 0;
            float maxX = 0;
            float minY = 0;
            float maxY = 0;
            Vector3 v = Vector3.zero;
        
            //get the minimum and maximum x and y by comparing it to the first value in list
            for (var i = 0; i < fourCornersArray.Length; i++)
            {
                v = fourCornersArray[i];
                if (i == 0)
                {
                    maxX = minX = v.x;
                    maxY = minY = v.y;
                }
                else
                {
                    if (v.x < minX)
                    {
                        minX = v.x;
                    }

                    if (v.x > maxX)
                    {
                        maxX = v.x;
                    }
       
                    if (v.y < minY)
                    {
                        minY = v.y;
                    }

                    if (v.y > maxY)
                    {
                        maxY = v.y;
                    }
                }
            }
        
            return new Rect(minX, minY, Mathf.Abs(maxX - minX), Mathf.Abs(maxY - minY));
        }
        
        /// <summary>
        /// Gets the reference resolution of the canvas scaler, starting from the root of the rect transform
        /// </summary>
        /// <returns>The reference resolution (screen size).</returns>
        static public Vector2 RootReferenceResolution(this RectTransform transform)
        {
            // The root must hold an active CanvasScaler on itself or on a child. Otherwise
            // GetComponentInChildren returns null, and reading referenceResolution throws.
            CanvasScaler scaler = transform.root.GetComponentInChildren<CanvasScaler>();
            return scaler.referenceResolution;
        }
    }
}
