/*
 * Contract for an object that can present its data as a DataRow.
 */
using System.Data;

namespace DAL
{
	public interface IDataConverter
	{
		DataRow GetData();
	}
}
