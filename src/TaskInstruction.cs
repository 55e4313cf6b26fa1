// The instructions shown after each task of a level, in order.
[System.Serializable]
public class TaskInstruction {
	public string[] instruction;
}
