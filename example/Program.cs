// The host: does Unity's part and no more. It builds the scene with 场景搭建, runs frames, and reads one command
// a line from standard input, running one frame after each (see README.md for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

bool quit = false;
// Quitting flips this flag, so the loop ends before reading another command.
Application.quitting += () => quit = true;
场景搭建.搭建();
// The dialog starts hidden, and Find also searches hidden objects, so it is found; its 提示条 holds
// the toast bars that Frame prints.
提示弹框 dialog = (提示弹框)Find(typeof(提示弹框));
// Remembers each toast bar already printed, so a bar that stays up across many frames is printed
// once.
HashSet<Transform> toastsShown = new HashSet<Transform>();
// One frame runs before the first command so Start methods have run and any toast from start-up is
// printed.
Frame();
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line.Length == 0 || line.StartsWith("#"))
    {
        continue;
    }
    try
    {
        // At most three words: a command, a first argument, and the rest kept whole with its
        // spaces, so "set 改名输入框 a b" sets the text "a b".
        Run(line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries));
    }
    catch (Exception e)
    {
        // Methods run through reflection throw a TargetInvocationException wrapping the real one,
        // so the inner message is shown; a failed command still gets its frame.
        Console.WriteLine("错误: " + (e.InnerException ?? e).Message);
    }
    Frame();
}

void Frame()
{
    EngineLoop.RunFrame();
    // Only bars not seen before are printed, taking the text of each bar's child named Text.
    for (int i = 0; i < dialog.提示条.childCount; i++)
    {
        Transform toast = dialog.提示条.GetChild(i);
        if (toastsShown.Add(toast))
        {
            Console.WriteLine("提示: " + toast.Find("Text").GetComponent<Text>().text);
        }
    }
}

void Run(string[] words)
{
    switch (words[0])
    {
        case "wait":
            // Thirty frames a second: "wait 0.5" runs 15 frames and "wait 1" runs 30.
            for (int i = 0; i < float.Parse(words[1], CultureInfo.InvariantCulture) * 30; i++)
            {
                Frame();
            }
            return;
        case "click":
            Button button = Path(words[1]).GetComponent<Button>();
            // The checks run in order, so a hidden button reports 没有显示 even if it is also not
            // interactable.
            if (button == null)
                Console.WriteLine(words[1] + " 不是按钮");
            else if (!button.gameObject.activeInHierarchy)
                Console.WriteLine(words[1] + " 没有显示");
            else if (!button.interactable)
                Console.WriteLine(words[1] + " 不能点击");
            else
                button.onClick.Invoke();
            return;
        case "set":
            Transform target = Path(words[1]);
            // A slider takes a number and an input field the raw text; anything else is treated as
            // a toggle, and an object with none of the three throws a NullReferenceException that
            // the loop prints.
            if (target.GetComponent<Slider>() != null)
                target.GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
            else if (target.GetComponent<InputField>() != null)
                target.GetComponent<InputField>().text = words[2];
            else
                target.GetComponent<Toggle>().isOn = bool.Parse(words[2]);
            return;
        case "show":
            Show(Path(words[1]));
            return;
    }
    // Any other command names Class.Method, such as 出征脚本.进军; the class is looked up in the game's
    // assembly by its plain name.
    string[] name = words[0].Split('.');
    Type type = typeof(场景搭建).Assembly.GetType(name[0]) ?? throw new Exception("没有这个类: " + name[0]);
    MethodInfo method = type.GetMethod(name[1]) ?? throw new Exception("没有这个方法: " + words[0]);
    // The method runs on the scene's one instance of that class, found even on a hidden page.
    Component component = Find(type);
    ParameterInfo[] parameters = method.GetParameters();
    object[] args = new object[parameters.Length];
    for (int i = 0; i < parameters.Length; i++)
    {
        // The first parameter takes words[1] and the second words[2]; since Split gives at most
        // three words, every later parameter and any missing argument takes
        // ParameterInfo.DefaultValue.
        string text = i + 1 < words.Length ? (i == 0 ? words[1] : words[2]) : null;
        // Text that parses as an int is passed as an int, anything else as a string:
        // "招募兵种.点击招募按钮刷新招募队伍池 1" passes 1.
        args[i] = text == null ? parameters[i].DefaultValue : int.TryParse(text, out int n) ? n : text;
    }
    method.Invoke(component, args);
}

// A path starts at the first shown object of its first name anywhere in the scene, then goes down by child
// names, a number standing for the child at that index where no child has that name.
Transform Path(string path)
{
    string[] parts = path.Split('/');
    Transform t = null;
    // Roots are tried in order, and once one yields a match ??= skips the rest.
    foreach (Transform root in EngineLoop.roots)
    {
        t ??= FirstShown(root, parts[0]);
    }
    for (int i = 1; i < parts.Length && t != null; i++)
    {
        // A child's name wins over an index, so "队伍容器/0" is the first child unless a child is
        // named 0; a missing step makes t null and ends the walk.
        t = t.Find(parts[i]) ?? (int.TryParse(parts[i], out int n) && n < t.childCount ? t.GetChild(n) : null);
    }
    return t ?? throw new Exception("找不到 " + path);
}

Transform FirstShown(Transform t, string name)
{
    // A hidden object hides its whole subtree from this search, so only the first name must be
    // shown; later steps use Find, which does not check this.
    if (!t.gameObject.activeSelf)
        return null;
    if (t.name == name)
        return t;
    for (int i = 0; i < t.childCount; i++)
    {
        Transform found = FirstShown(t.GetChild(i), name);
        if (found != null)
            return found;
    }
    return null;
}

void Show(Transform t)
{
    // Prints every shown Text in depth-first order, skipping hidden subtrees entirely.
    if (!t.gameObject.activeInHierarchy)
        return;
    if (t.GetComponent<Text>() != null)
        Console.WriteLine(t.name + ": " + t.GetComponent<Text>().text);
    for (int i = 0; i < t.childCount; i++)
        Show(t.GetChild(i));
}

// The scene's one component of that class, shown or not.
Component Find(Type type)
{
    // The type is only known at run time, so GetComponent<T> is made generic by reflection; the
    // walk is breadth-first, so the match nearest a root wins.
    MethodInfo getComponent = typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type);
    List<Transform> open = new List<Transform>(EngineLoop.roots);
    for (int i = 0; i < open.Count; i++)
    {
        if (getComponent.Invoke(open[i].gameObject, null) is Component found)
            return found;
        for (int j = 0; j < open[i].childCount; j++)
            open.Add(open[i].GetChild(j));
    }
    return null;
}
