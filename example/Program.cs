// The host's part: builds the start scene, adds MainRoot and runs the frame loop.
public static class Program {
	public static void Main(string[] args) {
	}
}
