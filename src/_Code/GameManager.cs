using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    GameObject[] coinList;
    public int coinCount;
    public Text coinText;
    public GameObject portal;
    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale is global and stays across scene loads, so it is reset here after a death
        // set it to 0.
        Time.timeScale = 1;
        coinList = GameObject.FindGameObjectsWithTag("Coin");
        // Counted once at start; Player lowers this for each coin it touches.
        coinCount = coinList.Length;
        portal.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The portal stays hidden until every coin is collected.
        if (coinCount==0)
        {
            coinText.text = $"Портал открыт";
            portal.SetActive(true);
        }
        else
        {
            coinText.text = $"Осталось монет: {coinCount}";
        }
        
       
    }
}
