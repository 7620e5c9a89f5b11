/*
 * Models one level in a chain of levels built on the base person class. Each level holds at most
 * one followed child, its first direct child. Setting any of the four percentage values raises the
 * modified event. Detach splits off the first child, and attach adds a chain and renumbers the
 * level of each node down the first-child path.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;

namespace AldeZo
{
	[Serializable()]
    public class FRNMLMLevel : FRNMLMBasePerson
    {
        /// <summary>
        /// Raised after any percentage setter runs; stays null until a handler subscribes.
        /// </summary>
        public event levelInfoModifiedHandler levelInfoModifiedCB = null;

		public FRNMLMLevel() : base() 
		{
			this.name = "New Level";
		}

		/// <summary>
		/// Writes only what the base class writes, so the event's subscribers are not serialized.
		/// </summary>
		public new void GetObjectData(SerializationInfo info, StreamingContext ctxt) 
		{
			base.GetObjectData(info, ctxt);
		}

		public FRNMLMLevel(SerializationInfo info, StreamingContext cntxt) : base(info, cntxt)
		{ }

        public override float percentage
        {
            set
            {
                // The base value is stored before the callback fires, so handlers read the new
                // value.
                base.percentage = value;
                if (null != levelInfoModifiedCB)
                    levelInfoModifiedCB(this, null);
                    
            }
        }
        
        public override string percentageStr
        {
            set
            {
                base.percentageStr = value;
                if (null != levelInfoModifiedCB)
                    levelInfoModifiedCB(this, null);
                    
            }
        }       
        
        public override float netPercentage
        {
            set
            {
                base.netPercentage = value;
                if (null != levelInfoModifiedCB)
                    levelInfoModifiedCB(this, null);
            }
        }
        
        public override string netPercentageStr
        {
            set
            {
                base.netPercentageStr = value;
                if (null != levelInfoModifiedCB)
                    levelInfoModifiedCB(this, null);
                    
            }
        }       

		/// <summary>
		/// Returns null when there are no children; otherwise returns the first child, and the list
		/// reset also drops any other children.
		/// </summary>
		public FRNMLMLevel detachChildLevel()
		{
			ArrayList children = getDirectChildren();
			if (null == children)
				return null;

			if (children.Count <= 0)
				return null;

			FRNMLMLevel cLvl = (FRNMLMLevel)(children[0]);
			initChildrenList(); // effectively reset the child list

			return cLvl;
		}

		public void attachChildLevel(FRNMLMLevel cLvl)
		{
			addBasePerson(cLvl);
			FRNMLMLevel pLvl = this;
			// Walks the first-child chain and sets each level to its parent's plus one. For
			// example, a parent at 2 gives the attached node 3 and its first child 4.
			while((null != cLvl) && (null != pLvl))
			{
				cLvl.level = pLvl.level + 1;
				pLvl = cLvl;
				ArrayList children = cLvl.getDirectChildren();
				if (null == children)
					break;

				if (children.Count <= 0)
					break;

				cLvl = (FRNMLMLevel)(children[0]);
			}
		}


        public delegate void levelInfoModifiedHandler(object obj, EventArgs e);
    } // class FRNMLMLevel 
    
} // namespace
