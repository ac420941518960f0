/*
 * Exposes one process-wide static string array, which starts out null.
 */
using System;


namespace AppFullHelp
{
    public static class clsWebsiteList
    {
        public static String[] arrWeb;
    }

}
