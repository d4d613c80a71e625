// The host's part: loads the level, reads keys from standard input and runs frames of 0.02 s,
// printing one status line after each input line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Level.Setup();
SceneManager.LoadScene(0);
// A scene load takes effect at the end of a frame.
PlayerLoop.Frame(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Input.SetAxis("Horizontal", words[0] == "right" ? 1 : words[0] == "left" ? -1 : 0);
    if (words[0] == "jump") Input.Press("Jump");
    if (words[0] == "fire") Input.Press("Fire1");
    for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--) PlayerLoop.Frame(0.02f);
    Input.SetAxis("Horizontal", 0);
    Console.WriteLine(Status());
}

static string Status()
{
    var player = UnityEngine.Object.FindObjectOfType<PlayerControler>();
    var camera = UnityEngine.Object.FindObjectOfType<CameraController>();
    return $"scene {SceneManager.GetActiveScene().buildIndex}"
        + (player ? $" | player {Body(player)} facing {(player.GetComponent<SpriteRenderer>().flipX ? "left" : "right")}" : "")
        + (camera ? $" | camera {Show(camera.transform.position)}" : "")
        + Monster<MovableMonster>() + Monster<FlyingMonster>() + Monster<MovableAndBouncingMonster>()
        + $" | bullets {PlayerLoop.objects.Count(o => o.GetComponent<Bullet>())}";
}

static string Monster<T>() where T : Monster
{
    var monster = UnityEngine.Object.FindObjectOfType<T>();
    return $" | {typeof(T).Name} {(monster ? Body(monster) : "gone")}";
}

static string Body(Component unit) => $"{Show(unit.transform.position)} velocity {Show(unit.GetComponent<Rigidbody2D>().velocity)}";

static string Show(Vector2 v) => $"({v.x:0.00}, {v.y:0.00})";
