/*
 * Tests Space's bookkeeping: lookups by handle, piece number and name, the selection set, and
 * browsing among indexed elements. xUnit builds a new SpaceTests for each test, so every test
 * starts from its own fresh space. Add appends a named element to that space.
 */
using System;
using sk.allanix.sphere.environment;
using Xunit;

namespace sk.allanix.sphere.tests
{
    public class SpaceTests
    {
        private Space space = new Space(new Element(null));

        private Element Add(string name, bool indexed)
        {
            Element e = new Element(this.space);
            e.name = name;
            e.indexed = indexed;
            this.space.AddElement(e);
            return e;
        }

        [Fact]
        public void KeepsElementsByHandlePieceAndName()
        {
            Element a = Add("a", false);
            Element b = Add("b", false);
            Element first = new Element(null);
            // InsertElement puts the element at the front and sets its parent, even though it was
            // made with no parent.
            this.space.InsertElement(first);

            Assert.NotEqual(a.handle, b.handle);
            Assert.Same(this.space, first.parent);
            Assert.Same(first, this.space.Elements[0]);
            Assert.Same(b, this.space.GetElement(b.handle));
            Assert.Same(a, this.space.GetElement("a"));

            // A registered piece number resolves to its element through the same GetElement(int)
            // used for handles, until it is unregistered.
            int piece = a.RegisterPiece();
            Assert.Same(a, this.space.GetElement(piece));
            a.UnregisterPiece(piece);
            Assert.Null(this.space.GetElement(piece));

            this.space.RemoveElement(b);
            Assert.Null(this.space.GetElement("b"));
            Assert.Null(this.space.GetElement(b.handle));
        }

        [Fact]
        public void SelectsEachElementOnce()
        {
            Element a = Add("a", false);
            Element b = Add("b", false);
            this.space.AddToSelection(a);
            // Adding a to the selection twice still counts it once.
            this.space.AddToSelection(a);
            this.space.AddToSelection(b);
            Assert.Equal(2, this.space.SelectionCount());
            Assert.True(a.isSelected);

            this.space.RemoveFromSelection(a);
            Assert.False(a.isSelected);
            Assert.Equal(1, this.space.SelectionCount());

            this.space.Deselect();
            Assert.False(b.isSelected);
            Assert.True(this.space.SelectionEmpty());
        }

        [Fact]
        public void BrowsesIndexedElementsAroundBothWays()
        {
            Assert.Null(this.space.GetNextElement());
            Assert.Null(this.space.GetPrevElement());

            Element a = Add("a", true);
            Add("b", false);
            Element c = Add("c", true);
            Add("d", false);
            // Only a and c are indexed, so from a, browsing goes c then a (wrapping) forward, and
            // c then a backward.
            this.space.SetBrowsingIndex(a);
            Assert.Same(c, this.space.GetNextElement());
            Assert.Same(a, this.space.GetNextElement());
            Assert.Same(c, this.space.GetPrevElement());
            Assert.Same(a, this.space.GetPrevElement());

            a.indexed = false;
            c.indexed = false;
            // With no indexed element left, both directions give null.
            Assert.Null(this.space.GetNextElement());
            Assert.Null(this.space.GetPrevElement());

            // the browsing index of a removed element is past the end
            a.indexed = true;
            this.space.SetBrowsingIndex(this.space.GetElement("d"));
            this.space.RemoveElement(this.space.GetElement("d"));
            this.space.RemoveElement(c);
            // The order was a, b, c, d with the index at d (3). After the removals only a and b
            // remain, and stepping back from the index finds a.
            Assert.Same(a, this.space.GetPrevElement());
        }
    }
}
