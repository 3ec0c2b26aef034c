using Proto.Model;

/// <summary>
/// A table of the room's table list, as the list needs it.
/// </summary>
public class SimpleTableInfo {
	public long tableID;

	public SimpleTableInfo(CTable table) {
		tableID = table.table_id;
	}
}
