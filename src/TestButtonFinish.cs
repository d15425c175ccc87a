/*
 * Shows the assigned button once the level's first family member, cast to PeppaControll, raises
 * OnReady.
 */
using PhysicsRun;
using UnityEngine;

public class TestButtonFinish : MonoBehaviour
{
    public GameObject button;
    public HelloweenRunLevel helloweenRunLevel;

    private void Start()
    {
        PeppaControll peppa = helloweenRunLevel.familyControlls[0] as PeppaControll;
        peppa.OnReady += ShowButton;   
    }

    private void ShowButton()
    {
        button.SetActive(true);
    }
}
