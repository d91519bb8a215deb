/*
 * Holds one static XML tree, loaded once from the configured task file.
 */
using System.Configuration;
using System.Xml.Linq;

namespace Fenvato.QueueManager.AppCode
{
    class GlobalClass
    {
        /// <summary>
        /// A missing TaskMainFile setting concatenates to just ".xml".
        /// </summary>
        public static XElement XDoc = XElement.Load(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml");
    }
}
