/*
 * Extension methods that return a new Vector3 keeping only the named components and setting the
 * rest to zero. For example, (1,2,3).XZ() gives (1,0,3), and XYZ returns all three components
 * unchanged.
 */
using UnityEngine;

public static class VectorExtensions  {

    public static Vector3 X(this Vector3 vec)
    {
        return new Vector3(vec.x,0,0);
    }
    
    public static Vector3 Y(this Vector3 vec)
    {
        return new Vector3(0, vec.y, 0);
    }

    public static Vector3 Z(this Vector3 vec)
    {
        return new Vector3(0, 0, vec.z);
    }

    public static Vector3 XY(this Vector3 vec)
    {
        return new Vector3(vec.x, vec.y, 0);
    }

    public static Vector3 XZ(this Vector3 vec)
    {
        return new Vector3(vec.x, 0, vec.z);
    }

    public static Vector3 YZ(this Vector3 vec)
    {
        return new Vector3(0, vec.y, vec.z);
    }

    public static Vector3 XYZ(this Vector3 vec)
    {
        return new Vector3(vec.x, vec.y, vec.z);
    }


}
