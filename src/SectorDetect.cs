using UnityEngine;

/// <summary>
/// 扇形检测
/// </summary>
public static class SectorDetect
{
    /// <summary>
    /// target 在 self 前方 angle 度扇形内且距离小于 radius
    /// </summary>
    public static bool UmbrellaAttact(Transform self, Transform target, float angle, float radius)
    {
        Vector3 direction = target.position - self.position;
        return Vector3.Distance(self.position, target.position) <= radius && Vector3.Angle(self.forward, direction) <= angle / 2;
    }
}
