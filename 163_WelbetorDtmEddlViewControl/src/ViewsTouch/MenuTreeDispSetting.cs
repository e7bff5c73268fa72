/*
 * Immutable record of one menu tree node's display state: its item id, its parent's id (0 for a
 * root), and whether it was expanded and selected. MenuTreeView creates these when it stores the
 * tree state. It restores a node only from an entry whose item id and parent id both match, so the
 * same item under different parents keeps separate state.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewsTouch
{
    public class MenuTreeDispSetting
    {
        #region Property
        private uint _itemId;
        private uint _parentId;
        private bool _isExpand;
        private bool _isSelected;

        /// <summary>
        /// item id
        /// </summary>
        public uint ItemId
        {
            get
            {
                return this._itemId;
            }
        }

        /// <summary>
        /// parent id
        /// </summary>
        public uint ParentId
        {
            get
            {
                return this._parentId;
            }
        }

        /// <summary>
        /// item.IsExpand
        /// </summary>
        public bool IsExpand
        {
            get
            {
                return this._isExpand;
            }
        }

        /// <summary>
        /// item.IsSelecetd
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="parentId"></param>
        /// <param name="isExpand"></param>
        /// <param name="isSelected"></param>
        public MenuTreeDispSetting(uint id,uint parentId, bool isExpand, bool isSelected)
        {
            // The values are set only here; every property has a getter only.
            this._itemId = id;
            this._parentId = parentId;
            this._isExpand = isExpand;
            this._isSelected = isSelected;
        }
        #endregion
    }
}
