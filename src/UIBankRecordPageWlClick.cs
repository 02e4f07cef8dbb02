using UnityEngine;

/// <summary>
/// Click part of the bank record page; Operate says where the record page was opened from.
/// </summary>
public class UIBankRecordPageWlClick : MonoBehaviour
{
    public enum Operate
    {
        /// <summary>Opened from the lobby: the lobby's transactions (cmd 67).</summary>
        Lobby,
    }
}
