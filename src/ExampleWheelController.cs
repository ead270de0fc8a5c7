/*
 * Spins a rigidbody wheel about its local X axis while the up or down arrow is held, and passes
 * its spin rate to a renderer's material as a clamped motion amount every frame.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(-1f * acceleration * Vector3.right, ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(1f * acceleration * Vector3.right, ForceMode.Acceleration);
        }

        // The cap of 100 set in Start bounds X, so dividing by 100 maps the spin into -1 to 1;
        // e.g. -20 rad/s gives 0.2, kept by the clamp, while -40 gives 0.4, clamped to 0.25.
        float motion = -m_Rigidbody.angularVelocity.x / 100f;

        // Pass the motion info to the shader, usually you want a more tweaked value than that
        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motion, -0.25f, 0.25f));
        }
    }
}
