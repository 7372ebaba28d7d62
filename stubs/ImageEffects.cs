// Stand-in for the engine's standard image effects that PlayerScript is given: they hold their settings and draw nothing.
using UnityEngine;

public class SepiaToneEffect : MonoBehaviour {
}

public class Vignetting : MonoBehaviour {
	public float intensity;
	public float chromaticAberration;
}
