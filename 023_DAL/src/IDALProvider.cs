/*
 * Connection lifecycle for a data source, plus the provider kind it uses.
 */
namespace DAL
{
	public interface IDALProvider
	{
		void Open();
		void Close();
        DataProvider Provider
        {
            get;
        }
    }	
}
