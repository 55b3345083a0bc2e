/*
 * Positions a LineRenderer as an elliptical arc from start to end. Start sizes it to segments + 1
 * points in local space. CreateArc places the two end points and fills the points between them on
 * an ellipse with the given radii.
 */
using UnityEngine;

public class LineArc : MonoBehaviour
{
    private LineRenderer lineRend;
    public int segments;
    public Vector2 radius;
    public Transform start;
    public Transform end;

    public float arcAngle = 180;

    public AnimationCurve lineCurve;
    // Start is called before the first frame update
    void Start()
    {
        lineRend = GetComponent<LineRenderer>();
        lineRend.numPositions = segments + 1;
        lineRend.useWorldSpace = false;
    }


    public void CreateArc()
    {
        float x;
        float y;
        float z = 0f;

        float angle = 20f;

        int count = segments + 1;
        lineRend.numPositions = count;
        
        Vector3 temp = end.position - start.position;
        temp = end.InverseTransformDirection(temp);
        // The start angle, in degrees, is the direction from start to end measured in end's local
        // frame.
        angle = Mathf.Atan2(temp.y, temp.x) * Mathf.Rad2Deg;

        z = transform.InverseTransformPoint(start.position).z;


        lineRend.SetPosition(0, transform.InverseTransformPoint(start.position));
        for (int i = 1; i < count - 1; i++)
        {
            // Cosine feeds x and sine feeds y, as the angle is measured from the x axis.
            x = Mathf.Cos(Mathf.Deg2Rad * angle) * radius.x;
            y = Mathf.Sin(Mathf.Deg2Rad * angle) * radius.y;

            lineRend.SetPosition(i, new Vector3(x, y, z));

            // Each interior point steps by arcAngle / segments. With 4 segments and 180 degrees
            // that is 45 degrees per step, giving three interior points.
            angle += (arcAngle / segments);
        }
        lineRend.SetPosition(segments, transform.InverseTransformPoint(end.position));

    }

    public void CreateArcFromCurve()
    {
        float ax;
        float ay;

        lineRend.numPositions = lineCurve.keys.Length + 1;

        lineRend.SetPosition(0, transform.InverseTransformPoint(start.position));

        for (int i = 1; i < lineRend.numPositions - 1; i++)
        {
            ax = (float)i / (lineRend.numPositions - 1);
            ay = lineCurve.Evaluate(ax);
            lineRend.SetPosition(i, transform.InverseTransformPoint(Vector3.Lerp(start.position, end.position, ax) + new Vector3(0, ay, 0)));
        }

        lineRend.SetPosition(lineRend.numPositions-1, transform.InverseTransformPoint(end.position));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
