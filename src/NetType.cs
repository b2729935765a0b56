/*
 * Scans a Petri net and every net below it to record which modelling features appear: inhibitor
 * arcs, bounded places, differing transition priorities, timed transitions, subnets and coloured
 * nodes. The constructor clears the flags and runs one recursive SetOnNet pass starting from the
 * net that GetRootNet returns. Flags are only ever raised during that pass.
 */
using System;

namespace PetriNetBase
{
    [Serializable]
    public class NetType
    {
        public bool HasInhibitorArc
        {
            get;
            internal set;
        }

        public bool HasCapacity
        {
            get;
            internal set;
        }

        public bool HasPriority
        {
            get;
            internal set;
        }

        public bool HasTimedTransition
        {
            get;
            internal set;
        }

        public bool HasHierarchy
        {
            get;
            internal set;
        }

        public bool HasColouredNode
        {
            get;
            internal set;
        }

        public NetType(PetriNet pn)
        {
            HasInhibitorArc = HasCapacity = HasPriority = HasTimedTransition = HasHierarchy = HasColouredNode = false;
            pn = pn.GetRootNet();
            
            SetOnNet(pn);
        }

        // These are kept over the whole scan, so priorities are compared across the hierarchy: root
        // transitions at 2, 2 and a subnet transition at 5 set HasPriority.
        private int firstPriority = 0;
        /// <summary>
        /// Needed because 0 is a valid first priority, so firstPriority alone cannot tell whether a
        /// transition has already been seen.
        /// </summary>
        private bool firstPrioritySet = false;

        private void SetOnNet(PetriNet pn)
        {
            // Coloured transitions and places are tested before the plain Transition and Place
            // branches, so they only set HasColouredNode and add nothing to the timing, priority
            // or capacity flags.
            foreach (var element in pn.Elements)
            {
                if (element is Edge)
                {
                    if ((element as Edge).Inhibitor)                    
                        HasInhibitorArc = true;                    
                }
                else if (element is CPN.ColouredTransition || element is CPN.ColouredPlace)
                {
                    HasColouredNode = true;
                } else if (element is Transition)
                {
                    Transition t = element as Transition;
                    if (t.IsTimed)
                        HasTimedTransition = true;

                    // HasPriority stays false when the nets hold a single transition or when all
                    // transitions share one priority.
                    if (!firstPrioritySet)
                    {
                        firstPriority = t.Priority;
                        firstPrioritySet = true;
                    }
                    else if (t.Priority!=firstPriority)
                        HasPriority = true;
                }
                else if ((element is Place) && (!(element as Place).Capacity.IsUnlimited))
                    HasCapacity = true;
            }

            // Depth-first recursion; any subnet at all sets HasHierarchy, and a net with no
            // subnets ends the recursion.
            foreach (var subnet in pn.Subnets)
            {
                HasHierarchy = true;
                SetOnNet(subnet);
            }
        }

    }
}
