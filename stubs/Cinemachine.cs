// Stand-in for Cinemachine's virtual camera: GamePlay holds one; nothing here moves a camera.
using UnityEngine;

namespace Cinemachine {
  public class CinemachineVirtualCamera : MonoBehaviour { }
}
