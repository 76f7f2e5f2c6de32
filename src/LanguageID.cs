/// <summary>
/// Text keys grouped by hundreds: buttons from 100, messages from 200, game strings from 300, with
/// GameSuccess and GamePause continuing that run as 311 and 312.
/// </summary>
public enum LanguageID
{
    BtnLanguage = 100,
    BtnOK,
    BtnCancel,
    BtnGetHint,
    BtnRemoveAD,
    BtnRestorePurchase,

    TxtPurchaseSuccess = 200,
    TxtPurchaseFailed,
    TxtRestoreSuccess,
    TxtRestoreFailed,
    TxtWatchAD,
    TxtLackAD,
    TxtLackNet,
    TxtAppraise,

    GameSuccess1 = 300,
    GameFailed1,
    GameTarget,
    GameRestart,
    GameOther,
    GameMoreGame,
    GameLevelName,
    GameLackAchieve,
    GameNext,
    GameAchieve,
    GameGuide,

    GameSuccess,
    GamePause,
}
