using System;
#if !NETCF
using System.Windows.Forms;
#endif

namespace PetriNetBase {
#if !NETCF
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
#endif
    public class AddinAuthorAttribute : Attribute {
        private string authorName;
        public String AuthorName {
            get {
                return authorName;
            }

            set {
                authorName = value;
            }
        }
        public AddinAuthorAttribute(String _authorName){
            authorName = _authorName;
        }
    }
}
