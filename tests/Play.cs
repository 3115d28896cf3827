using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene that example/ builds and runs its frames, as the host does.
/// </summary>
static class Play
{
    public static readonly Color White = new Color(1, 1, 1, 1);
    public static readonly Color Red = new Color(1, 0, 0, 1);
    public static readonly Color Green = new Color(0, 1, 0, 1);
    public static readonly Color Blue = new Color(0, 0, 1, 1);

    public static void Load(string scene)
    {
        Scenes.Register();
        UnityEngine.Random.InitState(7);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Input.mouseHeld = false;
        SceneManager.LoadScene(scene);
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds * 60); i++)
        {
            Engine.Step(1 / 60f);
        }
    }

    public static string Scene => SceneManager.GetActiveScene().name;
    public static BallControl Ball => BallControl.instance;
    public static Image Gauge => Ball.Ball_mask.GetComponent<Image>();
    public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    public static GameObject Spawn(GameObject prefab, float x, float y, float angle = 0)
    {
        return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.Euler(0, 0, angle));
    }

    // A big fish held still at (x, y), with its new paint layers tagged "Mask" and its colour
    // points "ColorPoint".
    public static BigFish StillFish(float x, float y)
    {
        BigFish prefab = Ball.FishList[0].GetComponent<BigFish>();
        prefab.fish_mask.tag = "Mask";
        prefab.point.tag = "ColorPoint";
        BigFish fish = Spawn(prefab.gameObject, x, y).GetComponent<BigFish>();
        fish.moveSpeed = 0;
        return fish;
    }
}
