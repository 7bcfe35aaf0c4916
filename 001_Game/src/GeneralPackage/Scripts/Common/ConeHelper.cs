/*
 * Builds a flat triangular cone shape on the XZ plane and tests whether a point lies inside a
 * cone. GetConeTriangleData places two far corners at the cone's height, spread by the half angle,
 * turns them about Y to face the given direction and shifts them by the origin.
 * GenerateTriangleMesh then turns that triangle into a one-triangle Mesh. IsPointInsideCone works
 * on its own, from angle and distance.
 */
using System.Collections.Generic;
using Game.Scripts.Clone.AI;
using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    public static class ConeHelper
    {
        public static Mesh GenerateTriangleMesh(TriangleData triangleData)
            {
                var points = new List<Vector3>
                {
                    triangleData.Origin,
                    triangleData.Point1,
                    triangleData.Point2
                };
                var indices = new int[]
                {
                    0, 1, 2,
                };
                var uvs = new Vector2[]
                {
                    new Vector2(0, 1),
                    new Vector2(0, 0),
                    new Vector2(1, 0.5f)
                };
                var mesh = new Mesh();
                mesh.Clear();
                mesh.name = "Cone Mesh";
                // Vertices are set before triangles so that the indices refer to vertices that
                // exist. With the corners ordered origin, left, right, the triangle winds
                // clockwise seen from above, so its face points up.
                mesh.vertices = points.ToArray();
                mesh.triangles = indices;
                mesh.uv = uvs;

                return mesh;
            }

            public static TriangleData GetConeTriangleData(UnitData data, Vector3 forwardDirection, float height,
                float angle, bool isOriginZero)
            {
                // With isOriginZero the points are relative to zero instead of the unit's centre point.
                var coneTriangleData = GetConeTriangleData(isOriginZero ? Vector3.zero : data.CenterPoint.position, forwardDirection, height, angle);

                return coneTriangleData;
            }

            public static TriangleData GetConeTriangleData(Vector3 origin, Vector3 forwardDirection, float height, float angle)
            {
                // angle is the full cone angle and is halved here. With angle 90 and height 2, tan
                // is 1, so the far corners are at x 2 and -2, both at z 2 along the forward axis.
                float tan = Mathf.Tan((angle / 2f) * Mathf.Deg2Rad);

                float x1 = height * tan;
                float z1 = height;

                float x2 = -height * tan;
                float z2 = height;

                // Vector3.Angle is unsigned, so the sign comes from the cross product, whose y is
                // above zero when the direction leans toward negative x. For direction (-1, 0, 0)
                // the angle 90 becomes -90, which turns forward onto negative x.
                var yRotation = Vector3.Angle(forwardDirection, Vector3.forward);
                var cross = Vector3.Cross(forwardDirection, Vector3.forward);
                if (cross.y > 0)
                    yRotation = -yRotation;
                
                var quaternion = Quaternion.Euler(0, yRotation, 0);
                var zeroVector = Vector3.zero;
                
                // With angle1 at zero the rotation is identity and the second point comes back
                // unchanged, so point1 is the negative-x corner and point2 the positive-x corner.
                var point1 = GetTrianglePoint(x1, z1, x2, z2, 0, 0, 0);
                var point2 = GetTrianglePoint(x2, z2, x1, z1, 0, 0, 0);
                
                return new TriangleData(origin, origin + ( quaternion * (point1 - zeroVector) + zeroVector),
                    origin + (quaternion * (point2 - zeroVector) + zeroVector));
            }

            public static Vector3 GetTrianglePoint(float x1, float z1,
                float x2, float z2, float angle1, float angle2, float y)
            {
                var quaternion = Quaternion.Euler(0, angle1, 0);
                var pivot = new Vector3(x1, y, z1);

                return quaternion * (new Vector3(x2, y, z2) - pivot) + pivot;
            }
            
            public static bool IsPointInsideCone(Vector3 point, Vector3 coneOrigin, Vector3 coneDirection, float maxAngle, float maxDistance)
            {
                Vector3 pointDirection = point - coneOrigin;

                // Here maxAngle is measured from the axis, a half angle, unlike the full angle
                // GetConeTriangleData takes; both the angle and the distance test must pass.
                return Vector3.Angle(coneDirection, pointDirection) <= maxAngle &&
                       pointDirection.magnitude <= maxDistance;
            }
    }
}
