/*
 * Draws a polyline through a list of Vec points with immediate-mode GL and hit-tests design-space
 * positions against 2D colliders. RenderLines reads every point through GetPoint, which maps
 * design coordinates to world units and, on its first call, sets the shared depth nearClip from
 * the main camera. A width of exactly 1 draws plain segments; any other width draws screen-scaled
 * quads. HitTestObject maps its position the same way through GetUnityPos before querying
 * colliders.
 */
using UnityEngine;
using System.Collections;

public class Line
{
    /// <summary>
    /// Depth just in front of the main camera's near plane. Zero means not yet set, and GetPoint
    /// fills it in on first use.
    /// </summary>
    private float nearClip;

    /// <summary>
    /// Holds Vec objects, since GetPoint casts each entry to Vec.
    /// </summary>
    public ArrayList pts = new ArrayList(); //Start and end points
    protected float lineWidth = 4.0f;
    public Color color = Color.white;

    public Line()
    {

    }
    /* Draw lines between start and end positions of links */

    public void RenderLines()
    {
        int objsCount = pts.Count;

        if (objsCount > 1)
        {
            // Pixel width turned into an offset scaled by screen width. For example, width 4 on a
            // 480-pixel-wide screen gives 1/480*4*2.5 ≈ 0.0208. Each side of a quad is pushed out
            // by this amount, so the full thickness is twice it.
            float halfThickness = 1.0f / Screen.width * lineWidth * 2.5f;

            // A width of exactly 1 takes the GL.LINES path. Any other width builds quads.
            if (this.lineWidth == 1.0f)
            {
                GL.Begin(GL.LINES);
                // Segment i joins point i to point i+1, so n points give n-1 segments.
                for (int i = 0; i < objsCount - 1; i++)
                {
                    GL.Color(color);
                    GL.Vertex(GetPoint(i));
                    GL.Vertex(GetPoint(i + 1));
                }
                GL.End();
            }
            else
            {
                GL.Begin(GL.QUADS);
                for (int i = 0; i < objsCount - 1; i++)
                {
                    GL.Color(color);
                    // b is scaled to length halfThickness, and the quad corners are the two endpoints
                    // pushed both ways along it.
                    Vector3 b = (new Vector3(GetPoint(i + 1).y, GetPoint(i).x, nearClip) - new Vector3(GetPoint(i).y, GetPoint(i + 1).x, nearClip)).normalized * halfThickness;
                    Vector3 start = new Vector3(GetPoint(i).x, GetPoint(i).y, nearClip);
                    Vector3 end = new Vector3(GetPoint(i + 1).x, GetPoint(i + 1).y, nearClip);

                    // The corners run start-b, start+b, end+b, end-b, which walks around the
                    // quad's edge in order.
                    GL.Vertex(start - b);
                    GL.Vertex(start + b);
                    GL.Vertex(end + b);
                    GL.Vertex(end - b);
                }
                GL.End();
            }
        }
    }
    /* Returns one point of the line, position depending on index */
    public Vector3 GetPoint(int index)
    {
        // Set once and then kept. The tiny extra places points just past the near plane rather
        // than exactly on it.
        if (nearClip == 0)
        {
            nearClip = Camera.mainCamera.nearClipPlane + 0.00001f;
        }
        // Assumes every entry in pts is a Vec.
        Vec pos = this.pts[index] as Vec;
        // CoordinateSystem centres the design value, and dividing by 100 gives 100 design pixels
        // per world unit. For example, portrait x=240 maps to 0.
        return new Vector3(CoordinateSystem.FlashXToUnityX(pos.x) / 100, CoordinateSystem.FlashYToUnityY(pos.y) / 100, nearClip);
    }
    /* Converts a Flash position to a Unity position */
    public Vector3 GetUnityPos(Vector3 pos)
    {
        // Only x and y are mapped; z stays 0.
        Vector3 tmpU = new Vector3();
        tmpU.x = CoordinateSystem.FlashXToUnityX(pos.x) / 100;
        tmpU.y = CoordinateSystem.FlashYToUnityY(pos.y) / 100;
        return tmpU;
    }
    /* Test HitObject by Vector3 */
    public bool HitTestObject(Vector3 pos, GameObject Target, ArrayList Targets)
    {
        Vector3 unityPos = GetUnityPos(pos);

        // A 2D raycast with zero direction returns whatever collider lies under the point itself.
        RaycastHit2D _hit = Physics2D.Raycast((Vector2)unityPos, Vector2.zero);

        if (_hit.collider != null)
        {
            GameObject hitObject = _hit.collider.gameObject;
            if (hitObject != null)
            {
                // A hit counts if it is Target or any entry in Targets. Either one may be null and
                // is then skipped.
                if (Target != null)
                {
                    if (hitObject == Target)
                    {
                        return true;
                    }
                }
                if (Targets != null)
                {
                    int lg = Targets.Count;
                    for (int i = 0; i < lg; i++)
                    {
                        if ((Targets[i] as GameObject) == hitObject)
                        {
                            return true;
                        }
                    }
                }


            }
        }

        return false;
    }
}
