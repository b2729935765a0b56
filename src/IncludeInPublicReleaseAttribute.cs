/*
 * Marks a class, at most once, as included or not; leaving out the argument means included.
 */
using System;

namespace PetriNetBase {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class IncludeInPublicReleaseAttribute : Attribute {
        public bool Included{get;set;}
        public IncludeInPublicReleaseAttribute(bool _included = true) {
            Included = _included;
        }
    }
}
