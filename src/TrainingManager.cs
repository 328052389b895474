/*
 * Registers itself in Start as the instance that GetInstance returns, which is null before then.
 * ShowTrainingStep branches on a step number, where TRAINING_STEP_1 through TRAINING_STEP_2_EXT
 * are 1 to 4 and any other value goes to default.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingManager : MonoBehaviour
{
    private static TrainingManager _instance;
    
    private const int TRAINING_STEP_1 = 1;
    private const int TRAINING_STEP_1_EXT = 2;
    private const int TRAINING_STEP_2 = 3;
    private const int TRAINING_STEP_2_EXT = 4;
    
    // Use this for initialization
    void Start () 
    {
        _instance = this;
    } 
    
    // Update is called once per frame
    void Update () 
    {
    }


    public static TrainingManager GetInstance()
    {
        return _instance;
    }

    public void ShowTrainingStep(int step)
    {
        switch (step)
        {
            case TRAINING_STEP_1:
                break;
            case TRAINING_STEP_1_EXT:
                break;
            case TRAINING_STEP_2:
                break;
            case TRAINING_STEP_2_EXT:
                break;
            default:
                break;
        }
    }
}
