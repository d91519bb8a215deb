namespace Fenvato.QueueManager.AppCode
{
    class Settings
    {
        private string au;

        public string GIDS
        {
            get { return au; }
            set { au = value; }
        }
    }
}
