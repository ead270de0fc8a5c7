/*
 * Holds the outcome of one raycast as a plain object: whether something was hit, the hit
 * GameObject, the world hit point and the surface normal, each readable and writable through a
 * property.
 */
using UnityEngine;

namespace Slinky
{
    public class RaycastHitData{

        private bool _isHit;
        private GameObject _hitObj;
        private Vector3 _hitPoint;
        private Vector3 _hitNormal;

        /// <summary>
        /// Stores the arguments exactly as given, without checking that hitObj agrees with isHit.
        /// </summary>
        public RaycastHitData(bool isHit,GameObject hitObj ,Vector3 hitPoint, Vector3 hitNormal)
        {
            IsHit = isHit;
            HitObj = hitObj;
            HitPoint = hitPoint;
            HitNormal = hitNormal;
        }

        public bool IsHit {
            get {
                return _isHit;
            }
            set {
                _isHit = value;
            }
        }

        public GameObject HitObj {
            get {
                return _hitObj;
            }
            set {
                _hitObj = value;
            }
        }

        public Vector3 HitPoint {
            get {
                return _hitPoint;
            }
            set {
                _hitPoint = value;
            }
        }

        public Vector3 HitNormal {
            get {
                return _hitNormal;
            }
            set {
                _hitNormal = value;
            }
        }

    }

}
