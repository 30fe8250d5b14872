using UnityEngine;
using UnityEngine.UI;
using CalviVio;

namespace PRIVEREL {
public class MenuTextBase : MonoBehaviour {

	[SerializeField]
	private Text    MenuText;

	[SerializeField]
	private int		id;
	
	public void Awake()
	{
		// An id of 0 leaves the text as it is in the scene; any other id reads the current
		// language's column.
		if(id != 0)
		{
			MenuText.text = Singleton<MasterDataText>.Instance.GetLocalizedText((TextId)id,(LanguageColumnId)Singleton<LanguageManager>.Instance.Current);

		}


	}

	// Use this for initialization
	void Start () {



	}

	// Update is called once per frame
	void Update () {
	
	}
}
}
