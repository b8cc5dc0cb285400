using System;
using System.Collections;
using System.Windows.Forms;
using Tao.OpenGl;

namespace sk.allanix.sphere.environment
{
    /// <summary>
    ///  Main environment element class
    /// </summary>
    public class Element
    {
        // Name of object
        public String name;
        // Info of object
        public String info;
        // Environment handle number
        public int handle;
        // Other assigned pieces ids
        private ArrayList pieces;

        // Visibility of object
        public bool visible;
        // Is object selected?
        public bool isSelected;
        // Does object belongs to index
        public Boolean indexed;

        // Angle 1 of object
        public float ang1;
        // Angle 2 of object
        public float ang2;
        // Depth of object
        public float depth;
        // Rotation angle 1 of object
        public float rotang1;
        // Rotation angle 2 of object
        public float rotang2;
        // Width of object
        public float width;
        // Height of object
        public float height;
        // Orientation of object
        public float objdepth;
        // Fixed Depth of object
        public float fixeddepth;
        // Fixed position of angle 1
        public float fixedang1;
        // Fixed position of angle 2
        public float fixedang2;
        // Fixed rotation of angle 1
        public float fixedrotang1;
        // Fixed rotation of angle 2
        public float fixedrotang2;

        // Parent environment
        public Space parent;

        // System constructor
        public Element(Space _parent)
        {
            this.parent = _parent;

            this.name = "";
            this.info = "";
            this.handle = 0;
            this.visible = true;
            this.isSelected = false;
            this.indexed = false;

            // Sets the angles to zero and depth to CONST_MINDEPTH. The fixed values stay zero
            // until Fix is called.
            this.resetPosition();

            this.pieces = new ArrayList();
        }

        // Resets position to defaults
        public void resetPosition()
        {
            this.ang1 = 0;
            this.ang2 = 0;
            this.depth = Space.CONST_MINDEPTH;
            this.rotang1 = 0;
            this.rotang2 = 0;
        }
    

        // Adds new piece id (field)
        // Returns number of newly added id
        public int RegisterPiece()
        {
            // Ids come from the parent's shared counter, so a piece id never equals another handle
            // or piece id in the same Space. parent must be set first.
            int i = parent.NextId;
            this.pieces.Add(i);
            return i;
        }

        // Removes piece id (field)
        public void UnregisterPiece(int _id)
        {
            // Removes the first matching id; an unknown id is ignored.
            this.pieces.Remove(_id);
        }

        // Detects if requested id belongs to this element
        public Boolean IsPieceMine(int i)
        {
            return pieces.Contains(i);
        }

        // Stores necessary values to remember. Becames useful user wants to stop action (escape).
        public void Fix()
        {
            // Overwrites the previous snapshot. Call it before an action starts so these values
            // are available on cancel.
            this.fixeddepth = this.depth;
            this.fixedang1 = this.ang1;
            this.fixedang2 = this.ang2;
            this.fixedrotang1 = this.rotang1;
            this.fixedrotang2 = this.rotang2;
        }

        // Returns middle position point of the element
        public virtual PointEx GetMiddle()
        {
            // Starts depth units out along negative z, then turns by the position angles. For
            // example, depth 2 at zero angles gives (0,0,-2).
            PointEx middle = new PointEx(0.0f, 0.0f, this.depth*(-1));
            middle.MoveAroundXY(this.ang1, this.ang2);
            return middle;
        }

        // Moves element around sphere by angles
        public virtual void Move(float a1,float a2)
        {
            // if angle is moved behind the ends
            if (this.ang1 + a1 > 180)
            {
                // For steps under 360 this keeps ang1 within -180..180. For example, 170 + 20 =
                // 190 becomes -170.
                this.ang1 = this.ang1 + a1 - 360;
            }
            else if (this.ang1 + a1 < -180)
            {
                this.ang1 = this.ang1 + a1 + 360;
            }
            else
            {
                this.ang1 += a1;
            }
            // if we aren't at ends (avoid flipping)
            if (this.ang2 + a2 < 80 && this.ang2 + a2 > (-80))
            {
                // A step that would reach 80 or -80 is dropped whole rather than clamped, so Move
                // alone keeps ang2 strictly inside (-80, 80).
                this.ang2 += a2;
            }
        }

        // Orientates element by its own principle
        public virtual void Rotate(float a1, float a2)
        {
            // if angle is moved behind the ends
            if (this.rotang1 + a1 > 180)
            {
                // Same wrap as Move, applied to both rotation angles. Unlike ang2, rotang2 has no
                // flip limit.
                this.rotang1 = this.rotang1 + a1 - 360;
            }
            else if (this.rotang1 + a1 < -180)
            {
                this.rotang1 = this.rotang1 + a1 + 360;
            }
            else
            {
                this.rotang1 += a1;
            }
            // if angle is moved behind the ends
            if (this.rotang2 + a2 > 180)
            {
                this.rotang2 = this.rotang2 + a2 - 360;
            }
            else if (this.rotang2 + a2 < -180)
            {
                this.rotang2 = this.rotang2 + a2 + 360;
            }
            else
            {
                this.rotang2 += a2;
            }
        }

        // Moves element towards/back from observer
        public virtual void MoveZ(float z)
        {
            // if depth is bigger than allowed
            if (this.depth + z > Space.CONST_MINDEPTH)
            {
                // if depth is smaller than allowed
                if (this.depth + z < Space.CONST_MAXDEPTH)
                {
                    // Depth is held within [CONST_MINDEPTH, CONST_MAXDEPTH]. For example, 38 + 5
                    // clamps to 40 and 3 - 2 clamps to 2.
                    this.depth += z;
                }
                else
                {
                    this.depth = Space.CONST_MAXDEPTH;
                }
            }
            else
            {
                this.depth = Space.CONST_MINDEPTH;
            }
        }

        // Gets current coordination system
        public CoordSys GetCoordSys()
        {
            // store local coordination system
            CoordSys result;
            // CoordSys is filled field by field without new, so it must be a value type. The axes
            // start as the unit basis.
            result.X = new PointEx(1.0f, 0.0f, 0.0f);
            result.Y = new PointEx(0.0f, 1.0f, 0.0f);
            result.Z = new PointEx(0.0f, 0.0f, 1.0f);

            // position moving
            result.X.MoveAroundXY(this.ang1, this.ang2);
            result.Y.MoveAroundXY(this.ang1, this.ang2);
            result.Z.MoveAroundXY(this.ang1, this.ang2);

            // rotation moving
            result.X.MoveAroundVector(result.Y, this.rotang1);
            // rotang1 turns X and Z about the rotated Y. rotang2 then turns Y and Z about that
            // already turned X, so swapping these pairs changes the result.
            result.Z.MoveAroundVector(result.Y, this.rotang1);
            result.Y.MoveAroundVector(result.X, this.rotang2);
            result.Z.MoveAroundVector(result.X, this.rotang2);

            return result;
        }

        // Calls parents refresh method
        public void RefreshEnvironment()
        {
            // Needs parent set. Space.Refresh does nothing unless a subclass overrides it.
            this.parent.Refresh();
        }
    #region Virtual rendering methods prototypes

        // Performs OpenGL translations
        public virtual void Transform()
        {
        }
        // Performs OpenGL rendering
        public virtual void Render()
        {
        }

    #endregion
    #region Virtual user input methods prototypes

        // Handle keboard input
        public virtual void KeyDown(KeyEventArgs kea)
        {
        }
        // Handle mouse button press
        public virtual void MouseDown(MouseEventArgs e, int id)
        {
        }
        // Handle mouse button release
        public virtual void MouseUp(MouseEventArgs e)
        {
        }
        // Handle mouse click as button press+release
        public virtual void MouseClick(MouseEventArgs e)
        {
        }
        // Handle mouse movement
        public virtual void MouseMove(MouseEventArgs e)
        {
        }
        // Handle mouse wheel
        public virtual void MouseScroll(MouseEventArgs e)
        {
        }

    #endregion
    }
}
