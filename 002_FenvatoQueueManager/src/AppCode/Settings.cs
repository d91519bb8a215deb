/*
 * Holds the GIDS text that HostManager reads in its constructor.
 */
namespace Fenvato.QueueManager.AppCode
{
    class Settings
    {
        private string _gids;

        public string GIDS
        {
            get { return _gids; }
            set { _gids = value; }
        }
    }
}
