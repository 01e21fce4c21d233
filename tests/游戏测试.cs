/*
 * Shared fixture for the game tests. Each test gets a fresh engine loop, a cleared player
 * singleton and its own temporary save directory before the scene is built and run for one frame.
 * Helpers then find components breadth-first from the scene roots, read texts and toasts, start a
 * new game, strengthen the team, run a fight to its end and click buttons the way a player would.
 * Each click is followed by one frame.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game uses static singletons: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene with 场景搭建, as the host does, and runs its first frame (首页.Start, 广告.Start).
public abstract class 游戏测试 : IDisposable
{
    private readonly string 目录 = Path.Combine(Path.GetTempPath(), "王国测试" + Guid.NewGuid().ToString("N"));

    protected 游戏测试()
    {
        EngineLoop.Reset();
        // Nulls the private static 实例 behind 玩家.单例 so the next access builds a new player instead
        // of reusing the previous test's.
        typeof(单例模式<玩家>).GetField("实例", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Directory.CreateDirectory(目录);
        // Saves land in this test's own directory, so 有存档 sees only this test's save and Dispose
        // can remove it.
        Application.persistentDataPath = 目录;
        场景搭建.搭建();
        EngineLoop.RunFrame();
    }

    public void Dispose()
    {
        // Recursive delete removes the directory together with any save the test wrote.
        Directory.Delete(目录, true);
    }

    protected static 玩家 wj { get { return 玩家.单例; } }

    protected bool 有存档 { get { return File.Exists(Path.Combine(目录, "WZEMC.txt")); } }

    protected static T 找<T>() where T : Component
    {
        // Breadth-first search: children are appended to the list while it is being walked, so the
        // match nearest a root wins, and null comes back when no transform has a T.
        List<Transform> 待找 = new List<Transform>(EngineLoop.roots);
        for (int i = 0; i < 待找.Count; i++)
        {
            if (待找[i].GetComponent<T>() != null)
                return 待找[i].GetComponent<T>();
            for (int j = 0; j < 待找[i].childCount; j++)
                待找.Add(待找[i].GetChild(j));
        }
        return null;
    }

    protected static string 文字(Component c)
    {
        return c.GetComponent<Text>().text;
    }

    // The toasts now on screen.
    protected static string 提示()
    {
        // Each toast is a child of the bar with its own "Text" child; with no toasts the result is
        // the empty string.
        Transform 提示条 = 找<提示弹框>().提示条;
        string s = "";
        for (int i = 0; i < 提示条.childCount; i++)
            s += 文字(提示条.GetChild(i).Find("Text")) + "\n";
        return s;
    }

    protected static void 新游戏()
    {
        找<首页>().点击去首都创建新存档();
        EngineLoop.RunFrame();
    }

    protected static void 强化队伍()
    {
        foreach (小兵 xb in wj.队伍)
        {
            if (xb != null)
            {
                xb.战斗力 = 1000;
                xb.血量上限 = xb.血量 = 100;
            }
        }
    }

    // Runs the fight frame by frame to its end, at eight times the speed.
    protected static void 打到结束(float 最多秒 = 300)
    {
        战场脚本 战场 = 找<战场脚本>();
        Time.timeScale = 8;
        // t adds up Time.deltaTime each frame, so 最多秒 caps the loop and the assert below fails if
        // the fight is still running when the cap is hit.
        for (float t = 0; 战场.战斗中 && t < 最多秒; t += Time.deltaTime)
            EngineLoop.RunFrame();
        Assert.False(战场.战斗中);
        // One more frame runs after the fight stops, so whatever the scene does on that frame has
        // happened before the test checks it.
        EngineLoop.RunFrame();
    }

    protected static 小兵 单位(string 名称)
    {
        // Groups are searched in this order and the first name match wins; an unknown name throws
        // ArgumentException carrying that name.
        foreach (List<小兵> 组 in new[] { 数据.单例.王国单位, 数据.单例.恶魔单位, 数据.单例.中立单位, 数据.单例.特殊单位, 数据.单例.精英单位, 数据.单例.boss单位 })
            foreach (小兵 xb in 组)
                if (xb.名称 == 名称)
                    return new 小兵(xb);
        throw new ArgumentException(名称);
    }

    protected static void 点击(GameObject 按钮)
    {
        // Fails the test rather than invoking a button a player could not press because it is
        // hidden or disabled.
        Assert.True(按钮.activeInHierarchy && 按钮.GetComponent<Button>().interactable);
        按钮.GetComponent<Button>().onClick.Invoke();
        EngineLoop.RunFrame();
    }
}
