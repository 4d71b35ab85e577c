// Stands in for Unity's legacy Standard Assets image effects (UnityStandardAssets.ImageEffects): camera components with nothing to render.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
    }

    public class ColorCorrectionCurves : MonoBehaviour
    {
    }

    public class Bloom : MonoBehaviour
    {
    }

    public class ScreenSpaceAmbientObscurance : MonoBehaviour
    {
    }

    public class EdgeDetection : MonoBehaviour
    {
    }

    public class GlobalFog : MonoBehaviour
    {
    }
}
