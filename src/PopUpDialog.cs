/*
 * Creates a dialog from the "Dialog" prefab in Resources and fills in its texts. On OK it sends
 * callMsg to the target by SendMessage and then destroys itself. Inst is set in Awake, so it
 * refers to the most recently created dialog.
 */
using UnityEngine;

public class PopUpDialog : MonoBehaviour {
	public TextMesh Title;
	public TextMesh Message;
	public TextMesh Confirm;
	public TextMesh Cancel;
	private GameObject Target;
	private string CallMsg;
	
	public TextMesh MessageLine2;
	public TextMesh MessageLine3;
	
	public static PopUpDialog Inst;
	
	// Use this for initialization
	void Awake () {
		Inst = this;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void ShowDialog(string title, string msg, string msgline2, string msgline3, string confirm, string cancel, GameObject target, string callMsg){
		PopUpDialog p = ((GameObject)GameObject.Instantiate(Resources.Load("Dialog"))).GetComponent<PopUpDialog>();
		p.Title.text = title;
		p.Message.text = msg;
		
		p.MessageLine2.text = msgline2;
		p.MessageLine3.text = msgline3;
		
		p.Confirm.text = confirm;
		p.Cancel.text = cancel;
		p.Target = target;
		p.CallMsg = callMsg;
	}
	
	private void OKClicked(){
		// A null target or an empty message just closes the dialog without calling back.
		if(Target != null && !string.IsNullOrEmpty(CallMsg) ){
	
			Target.SendMessage(CallMsg);
		}
		
		CloseDialog();
	}
		
	private void CloseDialog(){
		Destroy(this.gameObject);
	}
}
