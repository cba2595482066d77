/*
 * Keeps the scrolling sprite grid and three particle layers moving at speeds tied to one input
 * value. On its first Install, BackgroundManager builds and starts the grid through
 * BackgroundController. Start caches the three particle systems. The speed setters then scale a
 * given speed by each layer's ratios: vertically by changing the grid speed and the particle
 * playback speed, horizontally by shifting positions. SpeedOfBgInfo holds one layer's object and
 * its two ratios, and the setters rely on the systems cached in Start.
 */
using UnityEngine;

[System.Serializable]
public class SpeedOfBgInfo
{
    public GameObject background;
    /// <summary>
    /// Multipliers applied to the value passed to SetSpeedAtHorizontalAgain and
    /// SetSpeedAtVerticalAgain respectively.
    /// </summary>
    public float ratioToSpeedOfWaveAtHorizontal;
    public float ratioToSpeedOfWaveAtVertical;
    /// <summary>
    /// Filled in Start with the layer's speed at scene load: the grid's speed, or the particle
    /// playback speed.
    /// </summary>
    private float startSpeed;

    public float StartSpeed
    {
        get { return startSpeed; }
        set { startSpeed = value; }
    }
}

public class BackgroundManager : MonoBehaviour
{
    public SpeedOfBgInfo bg_grid;

    public SpeedOfBgInfo bg_ParticleSystem_00;

    public SpeedOfBgInfo bg_ParticleSystem_01;

    public SpeedOfBgInfo bg_ParticleSystem_02;


    private ParticleSystem bg_ParticleSystemController_00;

    private ParticleSystem bg_ParticleSystemController_01;

    private ParticleSystem bg_ParticleSystemController_02;
    /// <summary>
    /// Static handle set in Awake.
    /// </summary>
    private static BackgroundManager ins;

    private bool isInstalled;


    private void Start()
    {
        // Start runs after every Awake, so BackgroundController.Instance is already set here when
        // both objects are in the loaded scene.
        bg_grid.StartSpeed = BackgroundController.Instance.speed;
        bg_ParticleSystemController_00 = bg_ParticleSystem_00.background.gameObject.GetComponent<ParticleSystem>();
        bg_ParticleSystemController_01 = bg_ParticleSystem_01.background.gameObject.GetComponent<ParticleSystem>();
        bg_ParticleSystemController_02 = bg_ParticleSystem_02.background.gameObject.GetComponent<ParticleSystem>();

        bg_ParticleSystem_00.StartSpeed = bg_ParticleSystemController_00.playbackSpeed;
        bg_ParticleSystem_01.StartSpeed = bg_ParticleSystemController_01.playbackSpeed;
        bg_ParticleSystem_02.StartSpeed = bg_ParticleSystemController_02.playbackSpeed;
    }
    void Awake()
    {
        ins = this;

        isInstalled = false;
    }

    public static BackgroundManager Instance
    {
        get { return ins; }
    }

    public void Install()
    {
        // Only the first call builds the grid, applies a random sprite and starts scrolling; -1
        // keeps the speed already set on the controller.
        if (!isInstalled)
        {
            isInstalled = true;
            BackgroundController.Instance.Install();
            BackgroundController.Instance.SetRandomBg();
            BackgroundController.Instance.SetUpMove(-1f);
        }
    }

    /// <summary>
    /// Thêm tốc độ theo hàng dọc
    /// </summary>
    public void SetSpeedAtVerticalAgain(float _speed)
    {
        // Example: _speed 4 and a ratio of 0.5 set the grid to 2 units per second.
        BackgroundController.Instance.speed = _speed * bg_grid.ratioToSpeedOfWaveAtVertical;
        bg_ParticleSystemController_00.playbackSpeed = _speed * bg_ParticleSystem_00.ratioToSpeedOfWaveAtVertical;
        bg_ParticleSystemController_01.playbackSpeed = _speed * bg_ParticleSystem_01.ratioToSpeedOfWaveAtVertical;
        bg_ParticleSystemController_02.playbackSpeed = _speed * bg_ParticleSystem_02.ratioToSpeedOfWaveAtVertical;
    }

    /// <summary>
    /// Thay đổi tốc độ % theo hàng ngang
    /// </summary>
    /// <param name="_speed"></param>
    public void SetSpeedAtHorizontalAgain(float _speed)
    {
        Vector3 pos;

        if (BackgroundController.Instance != null)
        {
            pos = BackgroundController.Instance.gameObject.transform.position;
            // A positive _speed moves the layers to the left.
            pos.x -= _speed * bg_grid.ratioToSpeedOfWaveAtHorizontal;

            //Check xem nếu background chưa tới lề trái của Screen thì sẽ set lại cho bằng
            if (pos.x - BackgroundController.Instance.GetWidth() / 2 > Camera.main.transform.position.x - StaticObj.SizeOfCamera().x / 2)
            {
                // Keeps the grid covering the view, holding its centre within half the grid width
                // minus half the view width of the camera. Example: camera at 0, view 10 wide and
                // grid 18 wide clamp x to between -4 and 4.
                pos.x = Camera.main.transform.position.x - StaticObj.SizeOfCamera().x / 2 + BackgroundController.Instance.GetWidth() / 2;
            }
            //Check xem nếu background chưa tới lề phải của Screen thì sẽ set lại cho bằng
            else if (pos.x + BackgroundController.Instance.GetWidth() / 2 < Camera.main.transform.position.x + StaticObj.SizeOfCamera().x / 2)
            {
                pos.x = Camera.main.transform.position.x + StaticObj.SizeOfCamera().x / 2 - BackgroundController.Instance.GetWidth() / 2;
            }

            //Sau khi chỉnh toạ độ thì sẽ gán các gía trị mới lại
            BackgroundController.Instance.gameObject.transform.position = pos;
        }

        // The particle layers are shifted without clamping.
        pos = bg_ParticleSystem_00.background.gameObject.transform.position;
        pos.x -= _speed * bg_ParticleSystem_00.ratioToSpeedOfWaveAtHorizontal;
        bg_ParticleSystem_00.background.transform.position = pos;

        pos = bg_ParticleSystem_01.background.gameObject.transform.position;
        pos.x -= _speed * bg_ParticleSystem_01.ratioToSpeedOfWaveAtHorizontal;
        bg_ParticleSystem_01.background.transform.position = pos;

        pos = bg_ParticleSystem_02.background.gameObject.transform.position;
        pos.x -= _speed * bg_ParticleSystem_02.ratioToSpeedOfWaveAtHorizontal;
        bg_ParticleSystem_02.background.transform.position = pos;
    }
}
