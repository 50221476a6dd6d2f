using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour
{

    public SkillCD skill;
    public Image CDImage;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        CDImage.gameObject.SetActive(!skill.isReadyForUse);
        // For example, CurrentCD 3 with maxCD 10 gives a fill of 0.7.
        CDImage.fillAmount = 1f - skill.CurrentCD / skill.maxCD;
    }
}
