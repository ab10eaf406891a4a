/*
 * Holds a world position, rotation and lossy scale copied from a Transform; ControlTank's
 * GetShotMatrix fills it and then adjusts it for rotation and tank scale.
 */
using UnityEngine;

public class TransformInfo {
  public Vector3 position = Vector3.zero;
  public Quaternion rotation = Quaternion.identity;
  public Vector3 scale = Vector3.one;

  //! set
  internal void SetTransform(Transform t) {
    position = t.position;
    rotation = t.rotation;
    scale = t.lossyScale;
  }
  //! (調整用)回転
  internal void Rotate(float ang_x, float ang_y, float ang_z) {
    rotation.x += ang_x;
    rotation.y += ang_y;
    rotation.z += ang_z;
  }

  public override string ToString() {
    return string.Format("pos:{0} rot:{1} scl:{2}", position, rotation, scale);
  }
} //TransformInfo
