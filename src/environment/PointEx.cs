using System;
using System.Windows.Forms;
using Tao.OpenGl;

// Handles 3D math operations
namespace sk.allanix.sphere.environment
{
    /// <summary>
    ///  Class of 3D point with vector math
    /// </summary>
    public class PointEx
    {
        // Storage of 3 coordinates
        public float x;
        public float y;
        public float z;

        // Default constructor - sets zero coordinates
        public PointEx()
        {
            this.x = 0;
            this.y = 0;
            this.z = 0;
        }

        // Constructor where coordinates are passed
        public PointEx(float _x,float _y,float _z)
        {
            this.x = _x;
            this.y = _y;
            this.z = _z;
        }

        // Returns string representation of the point
        public override String ToString()
        {
            return String.Format("({0},{1},{2})", this.x, this.y, this.z);
        }

        // Moves point, resets it's coordinates
        public void Move(float _x,float _y,float _z)
        {
            // Adds the offsets to the current coordinates; it does not set them.
            x += _x;
            y += _y;
            z += _z;
        }
        
        // Moves point around sphere about angles
        public void MoveAroundXY(float ang1,float ang2)
        {
            // precalculate angles
            ang1 = ang1 / 180 * (float)Math.PI;
            // Degrees to radians; for example, 90 becomes pi/2.
            ang2 = ang2 / 180 * (float)Math.PI;
            
            // temporary stored variable
            float tmp;

            // permanent move of angle 2 - around Y axis
			tmp = 	y;
			// tmp keeps the old value, because the first line overwrites a coordinate the second
			// line still needs.
			y = 	y*	(float)Math.Cos(ang2)	-	z*	(float)Math.Sin(ang2);			
			z =		tmp*	(float)Math.Sin(ang2)	+	z*	(float)Math.Cos(ang2);

            // permanent move of angle 1 - around X axis
			tmp = 	x;
			// ang2 turns the y-z plane first and ang1 turns the x-z plane after it. These
			// rotations do not commute, so this order fixes the result.
			x = 	x*	(float)Math.Cos(ang1)	+	z*	(float)Math.Sin(ang1);			
			z = 	z*	(float)Math.Cos(ang1)	-	tmp*	(float)Math.Sin(ang1);
		}

        // Moves point around sphere about angle 1
        public void MoveAroundX(float ang)
        {
            // precalculate angle
			ang = ang / 180 * (float)Math.PI;
          
            // temporary stored variable
            float tmp;

			tmp = 	y;
			y = 	y*	(float)Math.Cos(ang)	-	z*	(float)Math.Sin(ang);			
			z =		tmp*	(float)Math.Sin(ang)	+	z*	(float)Math.Cos(ang);
		}

        // Moves point around sphere about angle 2
        public void MoveAroundY(float ang)
        {
            // precalculate angle
			ang = ang / 180 * (float)Math.PI;

            // temporary stored variable
            float tmp;

			tmp = 	x;
			x = 	x*	(float)Math.Cos(ang)	+	z*	(float)Math.Sin(ang);			
			z = 	z*	(float)Math.Cos(ang)	-	tmp*	(float)Math.Sin(ang);
		}

        // Moves point z axis rotation
        public void MoveAroundZ(float ang)
        {
            // precalculate angle
			ang = ang / 180 * (float)Math.PI;          

            // temporary stored variable
            float tmp;

			tmp = 	x;
			x = 	x *	(float)Math.Cos(ang)	-	y *	(float)Math.Sin(ang);
			y =		tmp *	(float)Math.Sin(ang)	+	y *	(float)Math.Cos(ang);
		}

        // Moves point around arbitrary rotation vector with specified angle
        public void MoveAroundVector(PointEx v,float ang)
        {
            // moving point around arbitrary axis:
            // a) rotate unit vector by z to make it located in xz plane
            // b) rotate unit vector by y to make it located in z axis
            // c) rotate whole system of local coordinates by z
            // d) rotate vector back by y
            // e) rotate vector back by z
            
            // if vector has coordinates of the y axis, move with an angle 1 and finish
			if (v.x == 0 && v.z == 0)
			{
				// With x and z both zero, v lies on the y axis and the lengths below would be zero
				// divisors. This branch also catches a zero vector.
				this.MoveAroundY(ang);
				return;
			}

            // transform angle
			ang = ang / 180 * (float)Math.PI;

            // variables
		 	float length,length2;
		 	PointEx tmp = new PointEx();

			// v need not be unit length; the divisions below normalise it.
			length = (float)Math.Sqrt(Math.Pow(v.x,2)+Math.Pow(v.z,2)); // length of vector on the XZ plane
			length2 = (float)Math.Sqrt(Math.Pow(v.x,2)+Math.Pow(v.y,2)+Math.Pow(v.z,2)); //length of vector in 3d

            // truelly do the matrix rotation math
	 		tmp.x = x;
			tmp.y = y;
			tmp.z = z;
			// Turns v within the x-z plane to (0, v.y, length). For example, v = (1,0,0) has
			// length 1 and maps to (0,0,1).
			x =	tmp.x *	(v.z/length)	-	tmp.z *	(v.x/length);
			y =	tmp.y;
			z =	tmp.x*	(v.x/length)	+	tmp.z *	(v.z/length);

			tmp.x = x;
			tmp.y = y;
			tmp.z = z;			
			x = 	tmp.x;
			// Turns v from (0, v.y, length) onto the z axis at (0, 0, length2).
			y = 	(tmp.y*	(length/length2)	-	tmp.z*	(v.y/length2));
			z = 	(tmp.y*	(v.y/length2)	+	tmp.z*	(length/length2));

			tmp.x	 = x;
			tmp.y = y;
			tmp.z = z;
			// The actual turn by ang, about the z axis where v now lies.
			x = 	(float)( tmp.x *			Math.Cos(ang)	- 		tmp.y *		Math.Sin(ang));
			y = 	(float)( tmp.x *			Math.Sin(ang)	+		tmp.y *		Math.Cos(ang));
			z = 	tmp.z;

			tmp.x = x;
			tmp.y = y;
			tmp.z = z;
			x = 	tmp.x;
			// Undoes the second step. v.y squared plus length squared equals length2 squared, so
			// the factor reduces to 1/length2.
			y = 	(float)(length2* (tmp.z*v.y	+	length*tmp.y) / (Math.Pow(v.y,2)+Math.Pow(length,2)));
			z = 	(float)((-1)* length2* (tmp.y*v.y	-	length*tmp.z) / (Math.Pow(v.y,2)+Math.Pow(length,2)));
			
			tmp.x = x;
			tmp.y = y;
			tmp.z = z;
			// Undoes the first step. v.x squared plus v.z squared equals length squared, so the
			// factor reduces to 1/length.
			x = 	(float)(length * (tmp.z * v.x		+	tmp.x * v.z) / (Math.Pow(v.x,2)+Math.Pow(v.z,2)));
			y = 	tmp.y;
			z = 	(float)((-1) *length * (tmp.x * v.x		-	tmp.z * v.z) / (Math.Pow(v.x,2)+Math.Pow(v.z,2)));
		}

        // Move given point about angles
        public static void Move(PointEx p, float ang1, float ang2)
        {
            // precalculate angles
            ang1 = ang1 / 180 * (float)Math.PI;
            // Same math as MoveAroundXY, applied to p in place.
            ang2 = ang2 / 180 * (float)Math.PI;
            
            // temporary stored variable
            float tmp;

            // permanent move of angle 2 - around Y axis
			tmp = 	p.y;
			p.y = 	p.y	*	(float)Math.Cos(ang2)	-	p.z	*	(float)Math.Sin(ang2);			
			p.z =		tmp	*	(float)Math.Sin(ang2)	+	p.z	*	(float)Math.Cos(ang2);

            // permanent move of angle 1 - around X axis
			tmp = 	p.x;
			p.x = 	p.x	*	(float)Math.Cos(ang1)	+	p.z	*	(float)Math.Sin(ang1);			
			p.z = 	p.z	*	(float)Math.Cos(ang1)	-	tmp	*	(float)Math.Sin(ang1);
		}
    }

}
