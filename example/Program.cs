using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: loads the Title scene and plays typed lines "SECONDS H V" or "SECONDS H V X Y", each
/// SECONDS of frames with the Horizontal and Vertical axes at H and V and, with X Y, the mouse button
/// held at that screen pixel. A status line follows each line.
/// </summary>
public static class Program
{
    const float Frame = 1 / 60f;

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene("Title");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            float[] numbers = Read(line);
            if (numbers == null)
            {
                Console.WriteLine("cannot read: " + line);
                continue;
            }
            Input.SetAxis("Horizontal", numbers[1]);
            Input.SetAxis("Vertical", numbers[2]);
            Input.mouseHeld = numbers.Length == 5;
            if (Input.mouseHeld)
            {
                Input.mousePosition = new Vector3(numbers[3], numbers[4], 0);
            }
            for (int i = 0; i < Math.Round(numbers[0] / Frame); i++)
            {
                Engine.Step(Frame);
            }
            Console.WriteLine(Status());
        }
        // A button still held is released at the end of the input.
        if (Input.mouseHeld)
        {
            Input.mouseHeld = false;
            Engine.Step(Frame);
        }
    }

    static float[] Read(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = new float[words.Length];
        for (int i = 0; i < words.Length; i++)
        {
            if (!float.TryParse(words[i], out numbers[i]))
            {
                return null;
            }
        }
        return numbers.Length == 3 || numbers.Length == 5 ? numbers : null;
    }

    static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        string status = $"t={Time.time:F2} {scene}";
        if (scene != "Game")
        {
            return status;
        }
        BallControl ball = BallControl.instance;
        Image gauge = ball.Ball_mask.GetComponent<Image>();
        string fills = string.Join("/", ball.ColorPointList.Select(g => g.GetComponent<Image>().fillAmount.ToString("F2")));
        string lit = string.Concat(ball.ColorPointList.Select((g, i) => g.GetComponent<Light2D>().enabled ? "BRG"[i] : '-'));
        string fish = string.Join(" ", GameObject.FindGameObjectsWithTag("Fish").Select(f => (Vector2)f.transform.position));
        GameObject whale = GameObject.FindGameObjectWithTag("Finish");
        return status + $" ball={(Vector2)ball.transform.position} gauge={gauge.color} {gauge.fillAmount:F2} painted={ball.ColorFish_Amount}"
            + $" gauges={fills} lit={lit} fish=[{fish}]" + (whale != null ? $" whale={(Vector2)whale.transform.position}" : "")
            + $" gameover={ball.gameover} end={InstanMoveBtn.instance.EndImage.color.a:F2}";
    }
}
