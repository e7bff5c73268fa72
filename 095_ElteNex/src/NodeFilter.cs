/*
 * Decides whether a leaf node tagged with an ActXItemID is shown, based on three show flags that
 * all start true. FilterLeafNode first splits tags on BitIndex: a negative index decides by the
 * tag's category alone, and any other index treats the item as normal unless its category matches
 * a negated warning or error value.
 */
using BelneDor;

namespace ElteNex
{
    public class NodeFilter
    {
        private bool _showNormal;
        private bool _showWarning;
        private bool _showError;

        public NodeFilter()
        {
            _showNormal = true;
            _showWarning = true;
            _showError = true;
        }

        public bool ShowNormal
        {
            get { return _showNormal; }
            set { _showNormal = value; }
        }

        public bool ShowWarning
        {
            get { return _showWarning; }
            set { _showWarning = value; }
        }

        public bool ShowError
        {
            get { return _showError; }
        }

        public bool FilterLeafNode(ActXItemID tag)
        {
            bool ret = false;
            // Negative BitIndex: only the warning and error categories can pass, and any other
            // category returns false even when ShowNormal is true.
            if (tag.BitIndex < 0)
            {
                switch (tag.Category)
                {
                    case TStatusCategory.statusCategoryWarning:
                        ret = _showWarning;
                        break;
                    case TStatusCategory.statusCategoryError:
                        ret = _showError;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // A category equal to the negated warning or error value always yields false here,
                // whatever the flags are set to; every other category follows ShowNormal.
                if ((int)tag.Category == -(int)TStatusCategory.statusCategoryWarning ||
                         (int)tag.Category == -(int)TStatusCategory.statusCategoryError)
                {
                    ret = false;
                }
                else
                {
                    ret = _showNormal;
                }
            }
            return ret;
        }
    }
}
