using System;
using System.Collections;

namespace sk.allanix.sphere.environment
{
    /// <summary>
    /// Main environment controller class. Stores all platform objects and all related methods.
    /// </summary>
    public class Space
    {
        // Space constants
        public const float CONST_MINDEPTH = 2;
        /// <summary>
        /// Element.MoveZ keeps every depth between these bounds, and resetPosition starts at the
        /// minimum.
        /// </summary>
        public const float CONST_MAXDEPTH = 40;

        // Main structure for all elements in environment
        public ArrayList Elements;

        // Main space viewport
        public Element Viewport;

        // Structure of selected elements
        public ArrayList Selection;

        // Current browsing index
        protected int browsingindex;

        // Id storage for identifiers of elements and their pieces
        protected int nextId = 1000;

        // Constructor for space controller object
        public Space(Element _viewport)
        {
            this.Elements = new ArrayList();
            this.Viewport = _viewport;
            this.Viewport.parent = this;
            this.Selection = new ArrayList();
            // -1 means no browsing position yet. Both browse methods then restart from an end of
            // the list.
            this.browsingindex = -1;
        }

        // Returns next free id number
        public int NextId
        {
            // Increments before returning, so the first id handed out is 1001. Every read uses up
            // an id, even if the caller discards it.
            get 
            {  
                // raise an id
                this.nextId++;
                // return new id
                return this.nextId;
            }
        }

        // Deselects all selected but it's not deleting it particulary from the selection, just makes unselected
        public void Deselect()
        {
            // go through the selectio
            foreach (Element e in this.Selection)
            {
                // Null entries are skipped here but still removed by the Clear below.
                if (e != null)
                {
                    // mark as not selected
                    e.isSelected = false;
                }
             }
            // clear up all the all selection
            this.Selection.Clear();
        }

        // Adds element to selection and marks it as a selected
        public void AddToSelection(Element e)
        {
            // Null and already selected elements are ignored, so no element appears in Selection
            // twice.
            if (e != null && !this.Selection.Contains(e))
            {
                // mark as selected
                e.isSelected = true;
                // add to the list of selected
                this.Selection.Add(e);
            }
        }

        // Removes element from selection and marks it as a not selected
        public void RemoveFromSelection(Element e)
        {
            if (e != null)
            {
                // mark as not selected
                e.isSelected = false;
                // delete from the list of selected
                this.Selection.Remove(e);
            }
        }

        // Returns count of the selected elements
        public int SelectionCount()
        {
            return this.Selection.Count;
        }

        // Returns if the selection is empty
        public Boolean SelectionEmpty()
        {
            return (this.Selection.Count == 0);
        }

        // Returns element with passed id, null if there's no such an element
        public Element GetElement(int id)
        {
            // Matches either a handle or any registered piece id. The first match in list order
            // wins.
            foreach (Element e in this.Elements)
            {
                // if the element has the same id as was passed
                if (e.handle == id || e.IsPieceMine(id))
                {
                    return e;
                }
            }
            return null;
        }

        // Returns element with passed name, null if there's no such an element
        public Element GetElement(String _name)
        {
            // Exact, case-sensitive match; the first match wins. An element whose name is null
            // throws here, though Element starts every name as "".
            foreach (Element e in this.Elements)
            {
                // if the element has the same name as was passed
                if (e.name.Equals(_name))
                {
                    return e;
                }
            }
            return null;
        }

        // Sets index of element for browsing
        public void SetBrowsingIndex(Element e)
        {
            // Calls e.Equals, so e must not be null while Elements is non-empty. If e is not
            // found, the index is left unchanged.
            for (int i = 0; i < this.Elements.Count; i++)
            {
                if (e.Equals(this.Elements[i]))
                {
                    this.browsingindex = i;
                    return;
                }
            }
        }

        // Adds element to the structure of the environment and configures it accordingly
        public virtual void AddElement(Element e)
        {
            // generate and assign new id
            e.handle = this.NextId;
            // assign parent
            e.parent = this;
            // add to environment
            this.Elements.Add(e);
        }


        // Inserts element on the first position to the structure of the environment and configures it accordingly
        // Note: it does no assume about pieces and wouldn't affect the rendering itself
        public virtual void InsertElement(Element e)
        {
            // generate and assign new id
            e.handle = this.NextId;
            // assign parent
            e.parent = this;
            // add to environment to position 0
            this.Elements.Insert(0, e);
        }

        // Removes element from the structure of the environment
        public virtual void RemoveElement(Element e)
        {
            // remove from the environment
            this.Elements.Remove(e);
        }

    #region Browsing methods
       
        // Returns previous element which is indexed
        public Element GetPrevElement()
        {
            // An empty list returns null and leaves browsingindex as it was.
            if (this.Elements.Count == 0)
            {
                return null;
            }
            else
            {
                int limit;
                if (this.browsingindex < 0 || this.browsingindex >= this.Elements.Count)
                {
                    // An out-of-range index, including the initial -1, restarts at the last
                    // element. Because limit is that element, it is checked last.
                    this.browsingindex = this.Elements.Count - 1;
                    limit = this.Elements.Count - 1;
                }
                else
                {
                    limit = this.browsingindex;
                }
                do
                {
                    // Walks backwards with wrap-around until an indexed element is found or the
                    // walk is back at limit. For example, Count 3 from -1 visits 1, 0, 2.
                    this.browsingindex--;
                    if (this.browsingindex < 0)
                    {
                        this.browsingindex = this.Elements.Count - 1;
                    }
                }
                while(limit != this.browsingindex && !((Element)this.Elements[this.browsingindex]).indexed);
                // The element at limit is tested here too, so a single indexed element is
                // returned. Otherwise null comes back, with browsingindex left at limit.
                if (((Element)this.Elements[this.browsingindex]).indexed)
                {
                    return (Element)this.Elements[this.browsingindex];
                }
                else
                {
                    return null;
                }
            }
        }

        // Returns next element which is indexed
        public Element GetNextElement()
        {
            if (this.Elements.Count == 0)
            {
                return null;
            }
            else
            {
                int limit;
                if (this.browsingindex < 0 || this.browsingindex >= this.Elements.Count)
                {
                    // An out-of-range index restarts at 0, and element 0 is visited last. For
                    // example, Count 3 visits 1, 2, 0.
                    this.browsingindex = 0;
                    limit = 0;
                }
                else
                {
                    limit = this.browsingindex;
                }
                do
                {
                    this.browsingindex++;
                    if (this.browsingindex >= this.Elements.Count)
                    {
                        this.browsingindex = 0;
                    }
                }
                while(limit != this.browsingindex && !((Element)this.Elements[this.browsingindex]).indexed);
                // Returns null when no element is indexed; browsingindex then stays at limit.
                if (((Element)this.Elements[this.browsingindex]).indexed)
                {
                    return (Element)this.Elements[this.browsingindex];
                }
                else
                {
                    return null;
                }
            }
        }
    #endregion
    #region Virtual methods

        // Virtual method for refreshing the environment
        public virtual void Refresh()
        {
            
        }

    #endregion
    }
}
