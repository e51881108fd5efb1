/*
 * Reads a FilePackageInfo from the XML file named by the first argument, loads Schema.sql and
 * Stubs.sql when the database has no T_FEX_PACKAGE table, sends the package and prints the send
 * result, the stored package with its content as XML, and each further argument's inbox names for
 * the package's app. It exits with 2 when given no argument, with 1 when the file can't be read or
 * the send gives 0, and with 0 otherwise.
 */
using System;
using System.Data;
using VALRELIO.Services.GSqlWraper;

namespace VALRELIO.Services.FileExchange.Example
{
    /// <summary>
    /// Sends the package of an XML file and prints what the service then holds:
    /// dotnet run --project example -- PACKAGE.xml USERID...
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- PACKAGE.xml USERID...");
                return 2;
            }
            FilePackageInfo package;
            try
            {
                package = Xml.XmlFileDeserialize<FilePackageInfo>(args[0]);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Can't read " + args[0] + ": " + e.Message);
                return 1;
            }

            // A database that lacks the tables gets the schema of src/ and of stubs/ first.
            if (DB.ExecuteDataSet("SELECT name FROM sqlite_master WHERE name='T_FEX_PACKAGE'", null).Tables[0].Rows.Count == 0)
            {
                // Both scripts are read from the folder of the built program rather than the
                // working folder, so File.ReadAllText throws when they were not copied there.
                DB.ExecuteNonQuery(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Schema.sql")), null);
                DB.ExecuteNonQuery(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Stubs.sql")), null);
            }

            IFilePackage packages = FileExchangeFactoty.GetFilePackage();
            int result = packages.SendoutPackage(package);
            Console.WriteLine("Sent: " + result + ", package " + package.PackageID);
            if (result == 0)
            {
                return 1;
            }
            Console.WriteLine(packages.GetPackageContent(package.PackageID, true).SerializeToXmlStr());
            for (int i = 1; i < args.Length; i++)
            {
                // Each argument after the file is a user ID; Convert.ToInt64 throws
                // FormatException for one that is not a number.
                var inbox = packages.GetInboxPackageList(Convert.ToInt64(args[i]), package.AppID, false);
                Console.WriteLine("Inbox of " + args[i] + ": " + string.Join(", ", inbox.ConvertAll(p => p.PackageName)));
            }
            return 0;
        }
    }
}
