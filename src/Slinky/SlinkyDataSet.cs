/*
 * Holds the tuning values for one slinky as a component. Its fields are private and not
 * serialised, so code must fill them through the properties before the slinky is set up.
 * SlinkyController passes it into SlinkyData, SlinkyGenerator and the inputter. Later it is read
 * back through SlinkyData for walk and rise forces, the ring count, node spacing and the two
 * masses swapped by picking.
 */
using UnityEngine;

namespace Slinky
{
    public class SlinkyDataSet : MonoBehaviour
    {
        //player
        private int _playerID;

        //slinky stats
        private int _rings;
        private float _speed;
        /// <summary>
        /// x is the bottom and y the top of the range, as read by the Bottom and Top extensions.
        /// The generator places node i at local height i × y, so y = 0.25 puts node 4 at 1.0.
        /// </summary>
        private Vector2 _extensionRange;
        /// <summary>
        /// Mass and MassPicked are swapped by SlinkyData.Picked. Setting it true gives every node
        /// MassPicked, and setting it false gives Mass back.
        /// </summary>
        private float _mass;
        private float _massAnchor;
        private float _massPicked;
        private float _drag;
        private float _dragAnchor;
        private float _angularDrag;
        private float _angularDragAnchor;
        private float _springiness;
        /// <summary>
        /// Multiplied by the strength argument in SlinkyController.Walk: WalkForce 20 with strength
        /// 0.5 sends 10 to the control node.
        /// </summary>
        private float _walkForce;
        private float _walkHeight;
        /// <summary>
        /// Passed unchanged to the control node by SlinkyController.Rise, which acts only while the
        /// slinky has an attach node.
        /// </summary>
        private float _riseForce;
        private float _damper;
        private float _arcHeight;
        private float _arcLength;
        private float _arcDownForce;

        //properties
        public int PlayerID {
            get {
                return _playerID;
            }
            set {
                _playerID = value;
            }
        }

        /// <summary>
        /// Sets how many nodes the generator spawns. It must be at least one, since the generator
        /// then takes the first and last entries of the node list.
        /// </summary>
        public int Rings {
            get {
                return _rings;
            }
            set {
                _rings = value;
            }
        }

        public Vector2 Extension {
            get {
                return _extensionRange;
            }
            set {
                _extensionRange = value;
            }
        }

        public float Speed {
            get {
                return _speed;
            }
            set {
                _speed = value;
            }
        }

        public float Mass {
            get {
                return _mass;
            }
            set {
                _mass = value;
            }
        }

        public float MassPicked {
            get {
                return _massPicked;
            }
            set {
                _massPicked = value;
            }
        }

        public float MassAnchor {
            get {
                return _massAnchor;
            }
            set {
                _massAnchor = value;
            }
        }

        public float Drag {
            get {
                return _drag;
            }
            set {
                _drag = value;
            }
        }

        public float DragAnchor {
            get {
                return _dragAnchor;
            }
            set {
                _dragAnchor = value;
            }
        }

        public float AngularDrag {
            get {
                return _angularDrag;
            }
            set {
                _angularDrag = value;
            }
        }

        public float AngularDragAnchor {
            get {
                return _angularDragAnchor;
            }
            set {
                _angularDragAnchor = value;
            }
        }

        public float Springiness {
            get {
                return _springiness;
            }
            set {
                _springiness = value;
            }
        }

        public float WalkForce {
            get {
                return _walkForce;
            }
            set {
                _walkForce = value;
            }
        }

        public float WalkHeight {
            get {
                return _walkHeight;
            }
            set {
                _walkHeight = value;
            }
        }

        public float RiseForce {
            get {
                return _riseForce;
            }
            set {
                _riseForce = value;
            }
        }

        public float Damper {
            get {
                return _damper;
            }
            set {
                _damper = value;
            }
        }

        public float ArcHeight {
            get {
                return _arcHeight;
            }
            set {
                _arcHeight = value;
            }
        }

        public float ArcLength {
            get {
                return _arcLength;
            }
            set {
                _arcLength = value;
            }
        }

        public float ArcDownForce {
            get {
                return _arcDownForce;
            }
            set {
                _arcDownForce = value;
            }
        }
    }
}
