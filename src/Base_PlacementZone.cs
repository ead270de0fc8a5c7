using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Base_PlacementZone : MonoBehaviour
{
    #region components
    [SerializeField]
    LayerMask _grabbableMask;
    [SerializeField]
    string[] _validTags;

    #endregion
    public Transform _myTransform;
    /// <summary>
    /// Holds a key if there is one in the zone
    /// </summary>
    public GameObject _myKey;
    public GameObject _currentKey;

    /// <summary>
    /// Determins how long the lockin should take
    /// </summary>
    [SerializeField]
    float animTime;

    /// <summary>
    /// Is the grabbable currently locked in the zone
    /// </summary>
    bool _locked;

    /// <summary>
    /// The point the grabbable gets locked at 
    /// Sets itself from the boxcollider center in the Start
    /// </summary>
    Vector3 _lockIn;
    // Use this for initialization
    void Start()
    {
        _myTransform = GetComponent<Transform>();
        _lockIn = GetComponent<BoxCollider>().bounds.center;
    }

    #region locking methods
    /// <summary>
    /// Makes sure everything is ready to go for the lock in
    /// </summary>
    /// <param name="key">The key thats going in</param>
    void StartSetting(GameObject key)
    {
        if(_myKey != null)
        {
            if(key != _myKey)
            {
                print("ejected");
                return;
            }
                
        }
        _locked = true;
        _currentKey = key;
        if (key.GetComponent<Joint>() != null )
        {
            Destroy(key.GetComponent<Joint>());
        }
        key.GetComponent<Collider>().enabled = false;
        Destroy(key.GetComponent<Rigidbody>());
        StartCoroutine("CineMoveCRT", key);

    }

    public virtual bool ValidateKey(GameObject key)
    {
        return true;
    }


    /// <summary>
    /// Cinematically moves a grabbed grabbable to a location
    /// </summary>
    /// <param name="key"> object to be moved</param>
    /// <returns></returns>
    [SerializeField]
    float _cineSmooth = 6;

    IEnumerator CineMoveCRT(GameObject key)
    {
        float timeFraction = 0.0f;
        Transform keyTransform = key.transform;
        Quaternion rotationGoal = Quaternion.Euler(keyTransform.rotation.eulerAngles.x, _myTransform.rotation.eulerAngles.y,keyTransform.rotation.eulerAngles.z);


        bool rotDone = false;
        bool movDone = false;

        while(true)
        {
            timeFraction += Time.deltaTime / animTime / _cineSmooth;

            if(keyTransform == null)
            {
                break;
            }
            keyTransform.position = Vector3.Lerp
                    (keyTransform.position,_lockIn, timeFraction);

            keyTransform.rotation = Quaternion.Lerp(rotationGoal, _myTransform.rotation, timeFraction/10);

            if (Mathf.Abs(keyTransform.rotation.eulerAngles.y - _myTransform.rotation.eulerAngles.y) < .001f)
            {
                keyTransform.rotation = transform.rotation;
                rotDone = true;
            }
            if (Vector3.Distance(keyTransform.position, _lockIn) < .001f)
            {
                keyTransform.position = _lockIn;
                movDone = true;
            }


            if(movDone && rotDone)
            {
                Report();
                break;
            }

            yield return null;
        }

    }

    #endregion

    void OnCollisionStay(Collision collision)
    {
        if (!_locked) // if not locked in yet
        {
            GameObject go = collision.gameObject;

            foreach (string s in _validTags)
            {
                // if tag is good and there is no key already and its rotation is good

                if(go.CompareTag(s))
                {
                    
                    if (!ValidPlacement(collision.gameObject))
                    {
                        return;
                    }
                    if (!ValidateKey(go))
                    {
                        go = null;
                        return;
                    }
                    if (ValidRotation(go))
                    {
                        StartSetting(go);
                        SetFill();
                    }
                    
                }
                
                
            }
                
        }
    }
    public virtual void Report()
    {

    }
    public virtual void SetFill()
    {

    }

    public virtual void WipeCall()
    {

    }

    public void Wipe()
    {
        if (_currentKey != null)
        {
            WipeCall();
            Destroy(_currentKey);
            _currentKey = null;
            _locked = false;

        }
    }
    bool ValidRotation(GameObject key)
    {
        // rotation validation

        float angle = Vector3.Angle(Vector3.up, key.transform.up);

        if (angle  < 15 || (180 - angle) < 15)
        {
            return true;
        }
        return false;
    }
    bool ValidPlacement(GameObject key)
    {
        // determines if the key is close enough to have a chance on being placed there
        Vector2 keyPos = new Vector2(key.transform.position.x, key.transform.position.z);
        Vector2 zonePos = new Vector2(transform.position.x, transform.position.z);

        if (Vector2.Distance(keyPos,zonePos) <
            key.GetComponent<Collider>().bounds.extents.x * 1.1f)
        {
            return true;
        }
        return false;
    }

}
#region extensionMethods
namespace CommonBool
{
    public static class CommonBoolExtensions
    {
        /// <summary>
        /// Checks if a input string is in the list
        /// </summary>
        /// <param name="input"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool IsIn(this string input, List<string> list)
        {
            return list.Contains(input);
        }
        /// <summary>
        /// Checks if a input string is not in the list
        /// </summary>
        /// <param name="input"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool IsNotIn(this string input, List<string> list)
        {
            return !input.IsIn(list);
        }
        /// <summary>
        /// Checks if a input int is in the list
        /// </summary>
        /// <param name="input"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool IsIn(this int input, List<int> list)
        {
            return list.Contains(input);
        }
        /// <summary>
        /// Checks if a input int is not in the list
        /// </summary>
        /// <param name="input"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool IsNotIn(this int input, List<int> list)
        {
            return !input.IsIn(list);
        }
        /// <summary>
        /// Checks if a input float is in the list
        /// </summary>
        /// <param name="input"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool IsIn(this float input, List<float> list)
        {
            return list.Contains(input);
        }
        /// <summary>
        /// Checks if a input float is not in the list
        /// </summary>
        /// <param name="input"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static bool IsNotIn(this float input, List<float> list)
        {
            return !input.IsIn(list);
        }
    }
}
namespace CommonList
{
    public static class CommonListExtensions
    {
        public static T RemoveRandom<T>(this IList<T> list)
        {
            if (list.Count == 0)
            {
                throw new System.IndexOutOfRangeException("Cannot remove a random item from an empty list");
            }
            int index = UnityEngine.Random.Range(0, list.Count);
            T temp = list[index];
            list.RemoveAt(index);
            return temp;
        }
    }
    public static class Loop
    {
        public static int Up(int max, int current)
        {
            if (current ==  max -1)
            {
                return 0;
            }
            
            {
                return current + 1;
            }
        }
        public static int Down(int max , int current)
        {
            if (current == 0)
            {
                return max - 1;
            }
            {
                return current - 1;
            }
        }
        public static int UpLine(int max , int current , int lineWidth)
        {
            if ((current - lineWidth) < 0)
            {
                return current;

            }
            return current - lineWidth;
        }
        public static int DownLine(int max , int current  , int lineWidth)
        {
            if(current + lineWidth >= max)
            {
              return current;
            }
            return current + lineWidth;

        }
    }
}
namespace CommonMaths
{
    public static class CommonMathExtensions
    {
        public static float Map(this float x, float in_min, float in_max, float out_min, float out_max)
        {
            return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
        }

        public static int WithRandomSign(this int value, float negativeProbability = 0.5f)
        {
            return UnityEngine.Random.value < negativeProbability ? -value : value;
        }
    }
}
namespace CommonString
{
    public static class CommonStringExtensions
    {
        public static string FirstLetter(this string input)
        {
            if (input.Length == 0)
            {
                throw new System.ArgumentOutOfRangeException("Cannot find the first letter of an empty string");
            }
            return input[0] + string.Empty;
        }
        public static string LastLetter(this string input)
        {
            if (input.Length == 0)
            {
                throw new System.ArgumentOutOfRangeException("Cannot find the last letter of an empty string");
            }
            return input[input.Length - 1] + string.Empty;
        }
    }
}

#endregion
