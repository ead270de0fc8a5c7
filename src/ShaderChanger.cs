/*
 * Animates one material colour on this object's renderer. With colourChanging set, it fades back
 * and forth between two precomputed colours and moves to the next pair every ten seconds.
 * Otherwise it pulses the first colour above and below its base brightness. A random seed and
 * speed per instance keep objects out of step.
 */
using UnityEngine;

public class ShaderChanger : MonoBehaviour
{
    public bool colourChanging;
    public bool baseColourChange;
    public Color[] changeColours;

    public float lerpSpeedMax = 7f;
    public float lerpSpeedMin = 3f;

    // 0 amount added = 1 
    // .5 amount added = 1.5 === (0-1 mutiplyer)
    // -1 amount added = 2
    public float[] intensityChanges;

    public int colourIndex;

    /// <summary>
    /// Shader property written each frame; Start switches it to _Color when baseColourChange is
    /// set.
    /// </summary>
    private string colComponent = "_EmissionColor";
    private float lerpSpeed;
    private Color[] colours;
    private float seed;
    private Renderer rend;

    private int colourTo = 1;
    private int colourAt;
    private float timerSwap;
    // time between Colours
    private float timeInbetweenSwap = 10f;

	// Use this for initialization
	void Start ()
    {
        rend = GetComponent<Renderer>();
        colours = new Color[changeColours.Length];

        if(intensityChanges.Length < changeColours.Length)
            Debug.LogError("IntensityChanges needs to be the same length as ChangeColours " + "|| @" +gameObject.name);

        for (int i = 0; i < changeColours.Length; i++)
        {
            // Each target colour is scaled by its intensity, e.g. intensity 2 doubles it.
            Color col = changeColours[i] * intensityChanges[i];
            colours.SetValue(col, i);
        }

        timerSwap = Time.time + timeInbetweenSwap;
            seed = Random.Range(0.1f, 4f);
	    lerpSpeed = Random.Range(lerpSpeedMin, lerpSpeedMax);

        if (baseColourChange)
            colComponent = "_Color";
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(colourChanging)
        {
            // updates the colour changed 
            if (Time.time >= timerSwap)
	        {
                timerSwap = Time.time + timeInbetweenSwap;
                colourAt = colourTo;
                colourTo++;
                

                // Wraps the target index: with three colours the pairs run 0 to 1, 1 to 2, then 2
                // to 0.
                if (colourTo > colours.Length-1)
                {
                    colourTo = 0;
                }

            }

            // lerps the colours changes
	        float time = Mathf.PingPong(Time.time + seed, lerpSpeed) / lerpSpeed;
            // The PingPong factor sweeps 0 to 1 and back over 2 * lerpSpeed seconds.
            Color col = Color.Lerp(colours[colourAt], colours[colourTo], time);
            rend.materials[colourIndex].SetColor(colComponent, col);
        }
        else
        {
            // lerps the colours changes
            float time = Mathf.PingPong(Time.time + seed, lerpSpeed) / lerpSpeed;
            // Swings between base times (1 + intensity) and (1 - intensity): intensity 0.5 gives
            // 1.5x to 0.5x.
            Color col = Color.Lerp(changeColours[0] * (1 + (intensityChanges[0])), changeColours[0] * (1 - (intensityChanges[0])), time);
            rend.materials[colourIndex].SetColor(colComponent, col);
        }

	}
}
