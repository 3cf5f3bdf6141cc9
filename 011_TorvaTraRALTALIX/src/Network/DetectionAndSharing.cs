/*
 * Reports, as "on", "off" or "custom", the state of one detection-and-sharing type under a
 * firewall profile, read from a COM object created by class ID on every call; an empty string
 * means the call reported failure or the state matched none of the three.
 */
using System;
using DtshUtility = TorvaTra.RALTALIX.Util;

namespace TorvaTra.RALTALIX.Network
{
    /// <summary>DetectionAndSharing</summary>
    public static class DetectionAndSharing
    {
        /// <summary>Dtsh の設定を取得する</summary>
        public static string GetState(NetFWProfile2 profile, DtshType type)
        {
            // インスタンス
            IDetectionAndSharing dtsh;
            Type dtshType
                = Type.GetTypeFromCLSID(
                    new Guid("{1FDA955B-61FF-11DA-978C-0008744FAAB7}"));
            dtsh = (IDetectionAndSharing)Activator.CreateInstance(dtshType);

            // 結果取得用の変数
            DtshState state = DtshState.Off;
            // action must hold a value because it is passed by ref; state is overwritten through
            // out.
            DtshAction action = DtshAction.Toggle;
            int result = 0;

            // profile は NetFWProfile2 で取得しているのでプロトコル、ポートに関わらず取得可能
            result = dtsh.GetStatusForProfile(profile, type, out state, ref action);

            string displayStatus = string.Empty;
            // Only a non-negative return is read as success.
            if (result >= 0)
            {
                switch (state)
                {
                    case DtshState.On:
                        displayStatus = "on";
                        break;

                    case DtshState.Off:
                        displayStatus = "off";
                        break;

                    case DtshState.Custom:
                        displayStatus = "custom";
                        break;
                }
            }
            return displayStatus;
        }
    }
}
