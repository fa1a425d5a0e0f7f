/*
 * Records one tree node held for a pending cut or copy, along with whether it is a folder or a
 * favorite and what kind of order it belongs to. The constructor chosen sets the kind: the
 * two-argument form marks a folder, and the three-argument form marks a favorite and also keeps
 * its parent node. All fields remain settable afterwards through properties.
 */
using System.Windows.Forms;

namespace DalvoDex.player {
    class EditFavoristBuffer {

        public const int TYPE_FOLDER = 0;
        public const int TYPE_FAVORITE = 1;

        public const int ORDER_CUT = 0;
        public const int ORDER_COPY = 1;

        private TreeNode target;
        private int targetType;

        private int orderType;
        private bool terminate;

        private TreeNode parentNode;

        /// <summary>
        /// Folder form: ParentNode stays null, and orderType is stored as given, whether ORDER_CUT
        /// or ORDER_COPY.
        /// </summary>
        public EditFavoristBuffer(TreeNode target, int orderType) {
            this.targetType = TYPE_FOLDER;
            this.target = target;
            this.orderType = orderType;

            this.parentNode = null;
            this.terminate = false;
        }


        /// <summary>
        /// Favorite form: also stores the node the favorite was taken from.
        /// </summary>
        public EditFavoristBuffer(TreeNode target, TreeNode parent, int orderType) {
            this.targetType = TYPE_FAVORITE;
            this.target = target;
            this.orderType = orderType;

            this.parentNode = parent;
            this.terminate = false;
        }

        public int TargetType {
            set {
                this.targetType = value;
            }
            get {
                return this.targetType;
            }
        }

        public TreeNode Target {
            set {
                this.target = value;
            }
            get {
                return this.target;
            }
        }

        public TreeNode ParentNode {
            set {
                this.parentNode = value;
            }
            get {
                return this.parentNode;
            }
        }

        public int OrderType {
            set {
                this.orderType = value;
            }
            get {
                return this.orderType;
            }
        }

        /// <summary>
        /// Both constructors start this as false; only the setter changes it.
        /// </summary>
        public bool Terminate {
            set {
                this.terminate = value;
            }
            get { return this.terminate; }
        }
    }
}
