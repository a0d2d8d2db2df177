/*
 * Reads database connection strings from the application's appSettings once, in the constructor,
 * and keeps them in public fields for callers to use. Each getter returns an empty string when its
 * key is missing, and the constructor then turns every "%26" into "&". connectionString and
 * nowConnectionString both come from the DapperConnectionString key, while lastConnectionString
 * uses DapperConnectionStringBefore. The current and previous calendar years are kept in private
 * fields.
 */
using Valrinor.Temel.Araclar;
using Valrinor.Temel.Dapper.Scripts;
using Model = Valrinor.Temel.Dapper.Models;
using System;
using System.Data.SqlClient;
using System.Configuration;

namespace Valrinor.Temel.Dapper.Context
{
    public class DpContext
    {
        public string connectionString;
        public string lastConnectionString;
        public string nowConnectionString;
        public string netsisConnectionString;
        private int nowYear;
        private int lastYear;

        public DpContext()
        {
            nowYear = DateTime.Now.Year;
            lastYear = DateTime.Now.AddYears(-1).Year;
            // Replace always runs on a string, because a missing key gives an empty one rather
            // than null; a stored value such as "a%26b" becomes "a&b".
            connectionString = GetConnectionString().Replace("%26", "&");
            netsisConnectionString = GetNetsisConnectionString().Replace("%26", "&");
            lastConnectionString = GetLastYearConnectionString().Replace("%26", "&");
            nowConnectionString = GetNowYearConnectionString().Replace("%26", "&");
        }

        private string GetConnectionString()
        {
            try
            {
                // A missing key makes the indexer return null, so ToString throws and the catch
                // returns an empty string instead.
                return System.Configuration.ConfigurationManager.AppSettings["DapperConnectionString"].ToString();
            }
            catch (Exception)
            {

                return string.Empty;
            }


        }
        private string GetNetsisConnectionString()
        {
            try
            {
                return System.Configuration.ConfigurationManager.AppSettings["NetsisConnectionString"].ToString();
            }
            catch (Exception)
            {

                return string.Empty;
            }


        }
        private string GetNowYearConnectionString()
        {
            try
            {
                return System.Configuration.ConfigurationManager.AppSettings["DapperConnectionString"].ToString();
            }
            catch (Exception)
            {

                return string.Empty;
            }


        }

        private string GetLastYearConnectionString()
        {
            try
            {
                return System.Configuration.ConfigurationManager.AppSettings["DapperConnectionStringBefore"].ToString();
            }
            catch (Exception)
            {

                return string.Empty;
            }


        }
    }
}
