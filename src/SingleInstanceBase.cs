using UnityEngine;

/// <summary>
/// Static slot shared by every subclass: the last instance to run Awake wins, whatever its type.
/// </summary>
public class SingleInstanceBase : MonoBehaviour
{
    private static SingleInstanceBase inst = null;

    void Awake()
    {
        inst = this;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static T GetInst<T>() where T : SingleInstanceBase
    {
        // Yields null when the stored instance is not a T or none has awoken yet.
        return inst as T;
    }
}
