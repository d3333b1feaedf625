/*
 * Floating text that rises 100 units along its own up direction, waits 0.7 s, then destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MoneyKill : MonoBehaviour {

    Text text;
    Vector2 offset;

	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
        offset = transform.position + transform.up * 100;
        StartCoroutine(Move());
	}

    IEnumerator Move()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.02f);
            // Every 0.02 s the text covers Time.deltaTime*5 of the remaining way. The loop ends
            // within 1 unit of the target.
            this.transform.position = Vector2.Lerp(this.transform.position, offset, Time.deltaTime*5);
            if (Vector2.Distance(this.transform.position, offset) < 1)
            {
                break;
            }
        }
        StartCoroutine(Stay());
    }

    IEnumerator Stay()
    {
        yield return new WaitForSeconds(0.7f);
        Destroy(this.gameObject);
    }
}
