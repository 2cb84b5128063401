/*
 * Preloads the input field from an optional CSV asset, then on Generate turns its text into table
 * code shown in the output field.
 */
using UnityEngine;
using UnityEngine.UI;

public class C2TDemo : MonoBehaviour {
    public TextAsset csv;
    public InputField input;
    public Text output;

    // Use this for initialization
    public void Start () {
        input.text = string.Empty;
        output.text = string.Empty;
        if (csv != null) {
            input.text = csv.text;
        }
    }

    public void Generate() {
        // Empty input leaves the previous output unchanged.
        if (string.IsNullOrEmpty (input.text)) {
            return;
        }

        var code = TableCodeGen.Generate (input.text, "SampleTable");
        output.text = code;
    }
}
