using ClientProto;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// A part of the point table's profile page that shows the seat tapped on the 3D table: its
    /// player's name, id, head and chips on the table. Every part of the page gets the same member.
    /// </summary>
    public class InfoDetailForPointGame : MonoBehaviour
    {
        [SerializeField] private Text mNameText;
        [SerializeField] private Text mIdText;
        [SerializeField] private Text mChipsText;
        [SerializeField] private RawImage mHeadImage;

        private RoomMember mMember;

        public void SetMember(RoomMember member)
        {
            mMember = member;
            Refresh();
        }

        /// <summary>Shows the member again, as it stands now.</summary>
        public void Refresh()
        {
            if (mMember == null)
            {
                return;
            }
            if (mNameText != null)
            {
                mNameText.text = mMember.name;
            }
            if (mIdText != null)
            {
                mIdText.text = mMember.id;
            }
            if (mChipsText != null)
            {
                mChipsText.text = CoinFormatter.MoneyMinus(mMember.jetton);
            }
            if (mHeadImage != null && RootForPointGame.Instance() != null)
            {
                mHeadImage.texture = RootForPointGame.Instance().GetHeadTexture(mMember.icon);
            }
        }
    }
}
