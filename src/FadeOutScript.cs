/*
 * Fades an object out after one of its joints breaks. OnJointBreak schedules StartFading, which
 * switches the material to alpha blending and sets the fading flag. Update then eases alpha toward
 * fadeAmount each frame. When the target is reached it moves the object to layer 12 and schedules
 * DestroySelf after fadeToDeath seconds.
 */
using UnityEngine;

public class FadeOutScript : MonoBehaviour
{
    bool m_fading = false;
    bool fading { set { m_fading = value; } get { return m_fading; } }
    private Renderer rend;
    private Color fadeColour;
    private Color startColour;
    [SerializeField]
    private float startFade = 1;
    [SerializeField]
    private float timeToFade=2.5f;
    [SerializeField]
    private float fadeToDeath=5.0f;
    [SerializeField]
    private float fadeAmount=0.55f;
    
    void Start()
    {
        rend = GetComponent<Renderer>();

        fadeColour = rend.material.color;
        startColour = fadeColour;
        // The target keeps the material's RGB and changes only alpha, so the Lerp in Update moves
        // alpha alone.
        fadeColour.a = fadeAmount;        
    }

    void Update()
    {
        if (fading)
        {
            // Each frame moves a fixed fraction of the remaining gap, which gives an easing curve.
            // With timeToFade 2.5 at 60 fps, t is about 0.04, so each frame closes 4% of the gap.
            rend.material.color = Color.Lerp(rend.material.color, fadeColour, timeToFade * Time.deltaTime);

            // The Lerp only approaches its target, so a 0.01 margin ends the fade. If the starting
            // alpha is already below fadeAmount, the difference is negative and the fade completes
            // on the first frame.
            if (rend.material.color.a - fadeColour.a < 0.01f)
            {
                fading = false;
                FadeComplete();
            }
        }
    }

    void FadeComplete() {
        gameObject.layer = 12;
        // Invoke looks the method up by its name string, so renaming DestroySelf stops this call
        // without any compile error.
        Invoke("DestroySelf", fadeToDeath);
    }

    void DestroySelf() {
        Destroy(gameObject);
    }

    public void StartFading()
    {

        // Alpha drops by 10% first. Then blending becomes source-alpha over
        // one-minus-source-alpha, depth writes turn off and the render queue moves to 3000
        // (transparent), so the lowered alpha shows.
        rend.material.color = new Color(rend.material.color.r, rend.material.color.g, rend.material.color.b, rend.material.color.a * 0.9f);
        rend.material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
        rend.material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
        rend.material.SetInt("_ZWrite", 0);
        rend.material.DisableKeyword("_ALPHATEST_ON");
        rend.material.EnableKeyword("_ALPHABLEND_ON");
        rend.material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
        rend.material.renderQueue = 3000;

        fading = true;
    }

    void OnJointBreak(float breakForce)
    {
        // Unity calls OnJointBreak on this object when one of its joints breaks. The fade begins
        // startFade seconds later.
        Invoke("StartFading", startFade);
    }
    
}
