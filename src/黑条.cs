using UnityEngine;
using UnityEngine.UI;

public class 黑条 : MonoBehaviour
{
    public float 时间;
    // Start is called before the first frame update
    void Start()
    {
        时间 = 0;
        this.GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(this.gameObject);
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (时间 < 1.5)
        {
            时间 += Time.deltaTime;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
