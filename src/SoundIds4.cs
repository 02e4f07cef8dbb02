/// <summary>
/// Lobby and page sounds that SoundManager plays itself (no table). Zero means no sound;
/// append new cues after the last value.
/// </summary>
public enum SoundIds4
{
    ButtonClick = 1,
    ClosePage,
    LobbyMusic,
    COMPLETE_TAB_SWITCH,
    COMPLETE_VIEW_CLOSEUP,
    COIN_DEPOSIT,
    BACK,
    BtnClick,
    Button,
    FX_Click,
    FX_Button,
    MENU_CLICK_SIGN_CONFIRM,
    PROFILECOM_SELECT,
    PROFILECOM_CLOSE,
    UIClose,
    Beep,
    PopUpClose,
    DAILEY_BUTTON_CLOSE,
    UI_ENTRY_ROOM,
    CLIP_ENABLE_SOUND_EFFECT
}
