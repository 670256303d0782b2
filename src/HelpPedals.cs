using UnityEngine;

/// <summary>
/// With gyro steering on, ChangeToMat2 and ChangeToMat1 reschedule each other in an endless chain
/// until Stop cancels it. With gyro steering off, the renderer shows swipeMat and the label
/// explains the on-screen pedals.
/// </summary>
public class HelpPedals : MonoBehaviour {
    
    public Material flashMat1, flashMat2, swipeMat;
    public Renderer rend;
    public TextMesh label;
    private float changeTime = 1f;
    
    public void Init () {
        if (Options.SteeringWithGyro) {
            // Under the help pause scale this is 1 × 0.00001 = 0.00001 game seconds, which is
            // about one real second.
            Invoke("ChangeToMat2", changeTime * Time.timeScale);
        } else {
            rend.material = swipeMat;
            label.text = "To Brake hold down the Left pedal " + System.Environment.NewLine + "on the screen. To Accelerate hold " + System.Environment.NewLine + "down the Right pedal on the screen.";
        }
    }
    
    private void ChangeToMat1 () {
        Invoke("ChangeToMat2", changeTime * Time.timeScale);
    }
    
    private void ChangeToMat2 () {
        Invoke("ChangeToMat1", changeTime * Time.timeScale);
    }
    
    public void Stop () {
        CancelInvoke();
    }
}
