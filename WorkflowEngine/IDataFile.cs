/*
 * Describes a record-based data file with fetch-first and fetch-next navigation, an EOF flag and
 * lookup of info by node name.
 */
namespace WorkflowEngineNS
{
	public interface IDataFile
	{
		string Filename
		{
			get;
			set;
		}

		string DataName
		{
			get;
			set;
		}

		WorkflowData.FileTypeEnum FileType
		{
			get;
			set;
		}

		bool EOF
		{
			get;
		}

		int Count
		{
			get;
		}

		bool FetchFirst();

		bool FetchNext();

		string GetInfo(string NodeName);
	}
}
