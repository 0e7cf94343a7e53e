/*
 * Labels for the ribbon group when disconnected and when connected.
 */
namespace TorsaLix.Constants
{
    public class RibbonConstants
    {
        public const string RibbonLabelDisconnected = "ObvaVo";
        public const string RibbonLabelConnected = "ObvaVo ◉";
    }
}
