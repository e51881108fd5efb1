/*
 * Factory returning local implementations of the record, package and category interfaces, creating
 * a new instance on every call.
 */
namespace VALRELIO.Services.FileExchange
{
    public class FileExchangeFactoty
    {
        public static IFileRecord GetFileRecord()
        {
            return new LocalFileRecord();
        }

        public static IFilePackage GetFilePackage()
        {
            return new LocalFilePackage();
        }

        public static IFilePackageCategory GetFilePackageCategory()
        {
            return new LocalFilePackageCategory();
        }
    }
}
