using UnityEngine;

/// <summary>
/// Both Unity messages are empty, so this component adds no behaviour.
/// </summary>
public class Continue : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
