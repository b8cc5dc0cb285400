/*
 * Tests Element and PointEx geometry: how moves, rotations and depth changes are bounded, where an
 * element's middle and local axes end up, quarter turns of single points, and the order
 * ComparerOfElements gives. AssertPoint compares each coordinate to three decimals, and Dot gives
 * the scalar product used to check axes for unit length and right angles.
 */
using System;
using System.Collections;
using sk.allanix.sphere.environment;
using Xunit;

namespace sk.allanix.sphere.tests
{
    public class ElementTests
    {
        /// <summary>
        /// Counts Refresh calls instead of redrawing, so a test can see that an element's
        /// RefreshEnvironment reaches its space exactly once.
        /// </summary>
        private class CountingSpace : Space
        {
            public int refreshed;

            public CountingSpace() : base(new Element(null))
            {
            }

            public override void Refresh()
            {
                this.refreshed++;
            }
        }

        private static void AssertPoint(float x, float y, float z, PointEx p)
        {
            Assert.Equal(x, p.x, 3);
            Assert.Equal(y, p.y, 3);
            Assert.Equal(z, p.z, 3);
        }

        private static float Dot(PointEx a, PointEx b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        [Fact]
        public void MovesRotatesAndZoomsWithinLimits()
        {
            Element e = new Element(new Space(new Element(null)));
            e.Move(170, 70);
            // Move adds to the angles: 170+20 = 190 wraps to -170. The vertical step 70+20 would
            // pass the limit and leaves ang2 at 70.
            e.Move(20, 20);
            Assert.Equal(-170, e.ang1, 3);
            Assert.Equal(70, e.ang2, 3);
            // Likewise -170-20 = -190 wraps to 170, and 70-160 also leaves ang2 at 70.
            e.Move(-20, -160);
            Assert.Equal(170, e.ang1, 3);
            Assert.Equal(70, e.ang2, 3);

            // Rotation angles wrap by 360: 200 becomes -160 and -200 becomes 160.
            e.Rotate(200, -200);
            Assert.Equal(-160, e.rotang1, 3);
            Assert.Equal(160, e.rotang2, 3);

            // Depth is clamped to the space's limits, and the later step of 3 counts from the
            // minimum.
            e.MoveZ(100);
            Assert.Equal(Space.CONST_MAXDEPTH, e.depth);
            e.MoveZ(-100);
            Assert.Equal(Space.CONST_MINDEPTH, e.depth);
            e.MoveZ(3);
            Assert.Equal(Space.CONST_MINDEPTH + 3, e.depth);

            // The fixed values keep the position at the time of Fix. resetPosition zeroes the
            // angles and returns the depth to the minimum.
            e.Fix();
            e.resetPosition();
            Assert.Equal(170, e.fixedang1, 3);
            Assert.Equal(Space.CONST_MINDEPTH + 3, e.fixeddepth);
            Assert.Equal(0, e.ang1);
            Assert.Equal(0, e.rotang2);
            Assert.Equal(Space.CONST_MINDEPTH, e.depth);
        }

        [Fact]
        public void PlacesMiddleAndAxesByItsAngles()
        {
            CountingSpace space = new CountingSpace();
            Element e = new Element(space);
            // After MoveZ(3) the middle lies 5 from the origin, and a horizontal angle of 90 puts
            // it on the negative x axis.
            e.MoveZ(3);
            e.Move(90, 0);
            AssertPoint(-5, 0, 0, e.GetMiddle());

            // the middle lies on the local z axis, away from the viewer
            e.Move(-60, 40);
            PointEx middle = e.GetMiddle();
            PointEx z = e.GetCoordSys().Z;
            AssertPoint(-5 * z.x, -5 * z.y, -5 * z.z, middle);

            // turning by rotation angle 1 takes the x axis onto the former -z
            e.Rotate(90, 0);
            CoordSys cs = e.GetCoordSys();
            AssertPoint(-z.x, -z.y, -z.z, cs.X);

            // After a general rotation the local axes must stay unit length and mutually
            // perpendicular.
            e.Rotate(-55, 35);
            cs = e.GetCoordSys();
            foreach (PointEx axis in new PointEx[] { cs.X, cs.Y, cs.Z })
            {
                Assert.Equal(1, Dot(axis, axis), 3);
            }
            Assert.Equal(0, Dot(cs.X, cs.Y), 3);
            Assert.Equal(0, Dot(cs.Y, cs.Z), 3);
            Assert.Equal(0, Dot(cs.X, cs.Z), 3);
            // right-handed: X x Y = Z
            AssertPoint(cs.Z.x, cs.Z.y, cs.Z.z, new PointEx(cs.X.y * cs.Y.z - cs.X.z * cs.Y.y, cs.X.z * cs.Y.x - cs.X.x * cs.Y.z, cs.X.x * cs.Y.y - cs.X.y * cs.Y.x));

            e.RefreshEnvironment();
            Assert.Equal(1, space.refreshed);
        }

        [Fact]
        public void TurnsPointsAQuarterOntoTheNextAxis()
        {
            PointEx p = new PointEx(0, 1, 0);
            // Each quarter turn moves the point onto the next axis: y to z about x, z to x about
            // y, and x to y about z.
            p.MoveAroundX(90);
            AssertPoint(0, 0, 1, p);
            p.MoveAroundY(90);
            AssertPoint(1, 0, 0, p);
            p.MoveAroundZ(90);
            AssertPoint(0, 1, 0, p);
            p.MoveAroundXY(90, 90);
            AssertPoint(1, 0, 0, p);
            // The static Move changes the point it is given, so PointEx is a reference type. Here
            // it turns x onto -z.
            PointEx.Move(p, 90, -90);
            AssertPoint(0, 0, -1, p);
            p = new PointEx(1, 2, 3);
            p.Move(1, -2, 0);
            Assert.Equal("(2,0,3)", p.ToString());
        }

        [Fact]
        public void TurnAboutAVectorAgreesWithTheAxisTurn()
        {
            // The axes have lengths 2, 3 and 0.5, and one leans slightly off y. Turning about them
            // must still match the plain axis turns, so the vector's length must not matter.
            PointEx[] axes = { new PointEx(2, 0, 0), new PointEx(0, 3, 0), new PointEx(0.0001f, 1, 0), new PointEx(0, 0, 0.5f) };
            for (int i = 0; i < axes.Length; i++)
            {
                PointEx p = new PointEx(0.3f, -0.5f, 0.8f);
                PointEx expected = new PointEx(0.3f, -0.5f, 0.8f);
                p.MoveAroundVector(axes[i], 35);
                if (i == 0) expected.MoveAroundX(35);
                else if (i == 3) expected.MoveAroundZ(35);
                else expected.MoveAroundY(35);
                AssertPoint(expected.x, expected.y, expected.z, p);
            }
        }

        [Fact]
        public void SortsSmallerElementsFirst()
        {
            ArrayList list = new ArrayList();
            float[,] sizes = { { 10, 1 }, { 2, 8 }, { 1, 1 }, { 5, 7 } };
            for (int i = 0; i < 4; i++)
            {
                Element e = new Element(null);
                e.name = "" + i;
                e.width = sizes[i, 0];
                e.height = sizes[i, 1];
                list.Add(e);
            }
            list.Sort(new ComparerOfElements());
            string order = "";
            foreach (Element e in list)
            {
                order += e.name;
            }
            // Element 2 (1x1) must come first and element 3 (5x7) last, and comparing an element
            // with itself gives 0.
            Assert.Equal("2103", order);
            Assert.Equal(0, ((IComparer)new ComparerOfElements()).Compare(list[0], list[0]));
        }
    }
}
