/*
 * Poses the rider on the chosen bike. The character index picks an animation component and a woman
 * or man clip, and the bike number picks the clip's suffix. Only the selected character model
 * stays visible. For bike 0, this object copies the bike model's rotation every frame.
 */
using UnityEngine;

public class CharacterUtils : MonoBehaviour
{
    public Animation[] m_CharacterAnimations;
    public GameObject[] m_CharacterModels;
    private string m_AnimationName;
    public Transform m_CarModel;
    private int m_CurrentCharacterIndex;
    private int m_CurrentCarIndex;
    private int m_CurrentAnimationIndex;
    private bool m_needTilt;
    
    void Update()
    {
        if (m_needTilt)
        {
            // Copies the world rotation, so the rider follows any tilt of the bike model.
            transform.eulerAngles = m_CarModel.eulerAngles;
        }
    }

    public void SetCarAndCharacter(int car, int character)
    {
        m_CurrentCharacterIndex = character;
        m_CurrentCarIndex = car;
        // Characters 0–3 use animation 0 and 4–7 use animation 1; for example, character 5 gives 5
        // / 4 = 1.
        m_CurrentAnimationIndex = character / 4;
        
        // The same split as the animation index: indices above 3 take the woman clips.
        if (m_CurrentCharacterIndex > 3)
        {
            //girl
            m_AnimationName = "ani_woman_moto0" + (car + 1);
        }
        else
        {
            //boy
            m_AnimationName = "ani_man_moto0" + (car + 1);
        }
        
        m_CharacterAnimations[m_CurrentAnimationIndex].Play(m_AnimationName);
        
        // Only the model whose index equals character stays active; an index outside the array
        // hides every model.
        for (int i = 0; i < m_CharacterModels.Length; i++)
        {
            m_CharacterModels[i].SetActive(i == character);
        }
        
        //if carIndex is zero change angle
        m_needTilt = car == 0;
    }
}
