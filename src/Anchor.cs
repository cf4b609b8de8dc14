/*
 * Pins an object to a screen edge or centre of the main orthographic camera, with anchor as the
 * offset from that point. ReCalculator derives the offset from the current position, and
 * ApplyPosition turns it back into a position. ApplyPosition runs on Awake, and also on every
 * Update when IsOnlyStart is false.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Anchor : MonoBehaviour
{
    public Vector2 anchor;
    public Horizontal horizontal;
    public Vertical vertical;
    
    /// <summary>
    /// When true, the position is applied only once in Awake; when false, it is reapplied every
    /// frame, in the editor as well.
    /// </summary>
    public bool IsOnlyStart = true;

    public enum Horizontal
    {
        None, Left, Center, Right
    }
    
    public enum Vertical 
    {
        None, Top, Center, Bottom
    }
    
    public void Awake()
    {
        ApplyPosition();
    }
    
    public void Update()
    {
        if (!IsOnlyStart)
            ApplyPosition();
    }
    
    

    [ContextMenu("ReCalculator")]
    public void ReCalculator()
    {
        var aspect = Camera.main.aspect;
        var cameraSize = Camera.main.orthographicSize;
      
        // Here width holds the orthographic size, which is the vertical half-extent, and height
        // holds size times aspect, which is the horizontal half-extent. So x offsets scale by
        // height and y offsets scale by width.
        float width = cameraSize;
        float height = (cameraSize * aspect);
      
        // Right/Top map to 1, Left/Bottom to -1, and None/Center to 0.
        float x = (horizontal == Horizontal.Right) ? 1 : (horizontal == Horizontal.Left) ? -1 : 0;
        float y = (vertical == Vertical.Top) ? 1 : (vertical == Vertical.Bottom) ? -1 : 0;
      
        // For example, with size 5, aspect 2 and Right, height is 10, so x = 12 stores anchor.x =
        // 2. ApplyPosition then gives 1*10+2 = 12 again.
        anchor.x = transform.position.x - (x * height);
        anchor.y = transform.position.y - (y * width);
    }

    
    [ContextMenu("ApplyPosition")]
    public void ApplyPosition()
    {
        if (Camera.main != null)
        {
            
            var aspect = Camera.main.aspect;
            var cameraSize = Camera.main.orthographicSize;
      
            float width = cameraSize;
            float height = (cameraSize * aspect);
      
      
            float x = (horizontal == Horizontal.Right) ? 1 : (horizontal == Horizontal.Left) ? -1 : 0;
            float y = (vertical == Vertical.Top) ? 1 : (vertical == Vertical.Bottom) ? -1 : 0;

            // An axis set to None keeps its current coordinate instead of using the anchor.
            x = horizontal == Horizontal.None ? transform.position.x : (x * height + anchor.x);
            y = vertical == Vertical.None ? transform.position.y : (y * width + anchor.y);
            float z = transform.position.z;

            transform.position = new Vector3(x, y, z);
        }
    }
}
