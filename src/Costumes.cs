/*
 * Component holding a costume's Name; its Start and Update do nothing.
 */
using UnityEngine;

public class Costumes : MonoBehaviour
{
    public string Name;

    void Start() 
    {
        
    }


    void Update()
    {
        
    }
}
