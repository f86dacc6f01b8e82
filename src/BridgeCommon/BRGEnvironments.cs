/*
 * Supplies the Bridge system's own owner code from BRG_BRIDGE_SYSTEM_CD, and falls back to
 * "BRIDGE-SYSTEM" when the variable is unset.
 */
using System;

namespace lorrevia.com.Bridge.Common
{
    public static class BRGEnvironments
    {
        private const string c_BridgeSystemCD = "BRIDGE-SYSTEM";

        //Bridgeシステム自身のオーナーコード（BRG_BRIDGE_SYSTEM_CD）
        public static string BridgeSystemCD
        {
            get { return Environment.GetEnvironmentVariable("BRG_BRIDGE_SYSTEM_CD") ?? c_BridgeSystemCD; }
        }
    }
}
