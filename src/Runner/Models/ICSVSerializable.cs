/*
 * Contracts for turning a model into one CSV row and back.
 */
namespace Runner.Models {

	public interface ICSVSerializable{
		string SerializeToCSV();
	}

	public interface ICSVDeserializable{
		void DeserializeFromCSV(string[] columns);
	}
}
