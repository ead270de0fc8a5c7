/*
 * Moves a looping chain of escalator steps. Start finds the highest and lowest steps by y, takes
 * the direction from high to low and the z spacing, and appends one spawned step beyond the top.
 * Update moves steps between the ends along that diagonal. Steps past either end slide flat along
 * z and wrap to the other end. A positive speed moves steps downward, and isGoingUp reverses this.
 */
using System;
using UnityEngine;


public class Escalator : MonoBehaviour
{
    public Transform[] steps;

    [SerializeField] GameObject stepToSpawn;
    float stepDistOnZ = 2;

    Vector3 lowPoint = new Vector3(0, float.MaxValue, 0);
    Vector3 highPoint = new Vector3(0, -float.MaxValue, 0);
    Vector3 direction = Vector3.zero;

    public bool isOn = false;
    public float speed;
    public bool isGoingUp = false;
    public float timer = 0;

    void Start() {
        foreach (Transform step in steps)
        {
            // The bounds start at ±MaxValue, so the first step sets both low and high.
            if (step.position.y < lowPoint.y) {
                lowPoint = step.position;
            }
            if (step.position.y > highPoint.y) {
                highPoint = step.position;
            }
        }

        direction = Vector3.Normalize(lowPoint - highPoint);

        // Spacing comes from the first two steps, so at least two are required.
        stepDistOnZ = (steps[1].position.z - steps[0].position.z);

        Transform[] addedTranform = new Transform[steps.Length + 1];
        steps.CopyTo(addedTranform, 0);

        // The extra step sits 1.1 spacings beyond the top on z. It is added by copying into an
        // array one element longer.
        GameObject spawn = Instantiate(stepToSpawn, highPoint + new Vector3(0, 0, stepDistOnZ*1.1f), steps[0].rotation);
        spawn.transform.SetParent(gameObject.transform);

        addedTranform[addedTranform.Length - 1] = spawn.GetComponent<Transform>();
        steps = addedTranform;
    }

    void Update() {
        
        // Negating the speed reverses every movement below, including the wrap directions.
        float currentSpeed = isGoingUp ? -speed : speed;


        foreach (Transform step in steps)
        {
            if (step.position.z <= lowPoint.z)
            {
                // Steps below the low end slide along -z. When a step is more than 1.1 spacings
                // past, it jumps to one spacing beyond the top. For example, with spacing 2 it
                // wraps at low.z - 2.2 to high.z + 2.
                step.position -= (new Vector3(0, 0, 1).normalized) * (currentSpeed * Time.deltaTime);


                if (step.position.z <= lowPoint.z - stepDistOnZ*1.1f)
                {
                    step.position = highPoint + new Vector3(0, 0, stepDistOnZ);
                }
            }
            else if (step.position.z > highPoint.z)
            {
                // Steps past the top slide the same way. Moving upward, they wrap to one spacing
                // before the low end once they are 1.1 spacings beyond the top.
                step.position -= (new Vector3(0, 0, 1).normalized) * (currentSpeed * Time.deltaTime);

                if (step.position.z >= highPoint.z + stepDistOnZ*1.1f)
                {
                    step.position = lowPoint + new Vector3(0, 0, -stepDistOnZ);
                }
            }
            else
            {
                step.position += (direction * currentSpeed * Time.deltaTime);
            }

        }
    }
}
