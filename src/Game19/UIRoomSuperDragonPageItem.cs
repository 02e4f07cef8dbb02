/*
 * Room row that enables its background only for an even first argument, so rows alternate: 0
 * shown, 1 hidden, 2 shown.
 */
using UnityEngine;

namespace Game19
{
    internal class UIRoomSuperDragonPageItem : Game20.UIRoomSDDeluxePageItem
    {
        /// <summary>
        /// Like UpdateRoom, it forwards its arguments to base.UpdateRoom.
        /// </summary>
        internal override bool SetRoom(int idxRow, int colum, string strAddress)
        {
            var suc = base.UpdateRoom(idxRow, colum, strAddress);
            m_BkgImage.enabled = (idxRow % 2 == 0);

            return suc;
        }

        internal override bool UpdateRoom(int idxColum, int row, string strAddress)
        {
            var suc = base.UpdateRoom(idxColum, row, strAddress);
            m_BkgImage.enabled = (idxColum % 2 == 0);
            return suc;
        }
    }
}
