// イベント情報を保持するクラス
public class EHEvent {
	public string transmitter; //イベントの送信元
	public string name; //イベント名
	public string value; //イベントの値

	/// <summary>
	/// Senders build these and queue them with GameManager.AddEvent; receivers switch on name and
	/// parse value.
	/// </summary>
	public EHEvent(string transmitter, string name, string value) {
		this.transmitter = transmitter;
		this.name = name;
		this.value = value;
	}
}
