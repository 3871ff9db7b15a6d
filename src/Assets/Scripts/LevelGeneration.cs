/*
 * Spawns level segments ahead of the player from a fixed table of prefab sequences, one segment
 * each time this object's trigger meets an object tagged "Level Spawner". The static table groups
 * prefabs by letter (an index 0 to 7), then by slot within that letter's sequence, then by
 * interchangeable candidates for that slot. Start fills the table once and points an enumerator at
 * the first slot. Each trigger picks a candidate, places its centre from the previous segment's
 * half width and end height, spawns it, then advances the enumerator and picks a new letter when a
 * sequence and its chain run out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelGeneration : MonoBehaviour
{
	/// <summary>
	/// Distance from the previous segment's centre to the new one, recomputed on every spawn before
	/// being added to m_nextSegmentPosition.
	/// </summary>
	private float m_xOffset;
    private float m_yOffset;

    /// <summary>
    /// Shared by all instances and reset to 0.3 by Start; at the two random branch points a roll
    /// above it takes the more likely path, so raising it makes letters 5 and 3 more frequent.
    /// </summary>
    public static float m_difficulty;

	/// <summary>
	/// Current is the candidate list of the active slot. This is a mutable struct held in a field
	/// so MoveNext advances it in place; copying it into a local would advance only the copy.
	/// </summary>
	private List<List<GameObject>>.Enumerator m_levelTypeIterator;
    /// <summary>
    /// Index into m_levelSegmentTypes for the sequence being spawned; 0 on a new instance.
    /// </summary>
    private int m_nextLevelSegmentLetter;
    /// <summary>
    /// Slot index within that sequence, kept in step with the enumerator and used to choose offsets
    /// for letters 0, 2, 3 and 7.
    /// </summary>
    private int m_nextLevelSegmentNumber;


    /// <summary>
    /// Holds the four start pieces found in Start and then each spawned segment, oldest first; one
    /// is removed for every one added, so it stays at four.
    /// </summary>
    private Queue<GameObject> m_levelSegments = new Queue<GameObject>();
    /// <summary>
    /// Centre of the last placed segment; the first spawn is offset from this point.
    /// </summary>
    private Vector2 m_nextSegmentPosition = new Vector2(20.48f, -5.12f);
    /// <summary>
    /// Half width of the last placed segment, added to the new one's half width so centres sit one
    /// join apart, e.g. 5.12 + 5.12 = 10.24.
    /// </summary>
    private float m_previousSegmentWidthHalved = 5.12f;
    /// <summary>
    /// Height at which the last segment ends relative to its placement, either 0 or -2.56; it is
    /// added into the next y offset.
    /// </summary>
    private float m_previousSegmentYEnd;

    /// <summary>
    /// How many full passes of the current letter's sequence run before a new letter is chosen.
    /// </summary>
    private int m_currentChainMaxLength = 1;
	private int m_currentChainCurrentLength;
	/// <summary>
	/// Candidate indices already spawned in the current chain of letter 1 or 4, so no prefab
	/// repeats inside a chain.
	/// </summary>
	private List<int> m_currentChainBlocksUsed = new List<int>();

    public GameObject HOSTutorial1;
    public GameObject HOSTutorial2;
    public GameObject HOSTutorial3;
    public GameObject HOSTutorial4;
    public GameObject HOSTutorial5;
    public GameObject HOSTutorial6;
    public GameObject HOSTutorial7;
    public GameObject HOSTutorial8;

    public GameObject HOS1024Slope1_1;
    public GameObject HOS1024Slope2_1;
    public GameObject HOS1024Slope2_2;
    public GameObject HOS1024Slope3_1;
    public GameObject HOS1024Slope4_1;
    public GameObject HOS1024Slope5_1;
    public GameObject HOS1024Slope6_1;

    public GameObject HOSSlopeAToB;
    public GameObject HOSSlopeB1_1;
    public GameObject HOSSlopeB2_1;
    public GameObject HOSSlopeB3_1;
    public GameObject HOSSlopeB4_1;
    public GameObject HOSSlopeB5_1;
    public GameObject HOSSlopeBToA;

    public GameObject HOSPuzE1_1;
    public GameObject HOSPuzE1_2;
    public GameObject HOSPuzE2_1;
    public GameObject HOSPuzE2_2;
    public GameObject HOSPuzE3_1;
    public GameObject HOSPuzE3_2;

    public GameObject HOSTransAtoP;
    public GameObject HOSTransAtoP1024;
    public GameObject HOSTransBToP;

    public GameObject HOSPuzM1_1;
    public GameObject HOSPuzM1_2;
    public GameObject HOSPuzM2_1;
    public GameObject HOSPuzM3_1;
    public GameObject HOSPuzM4_1;
    
    /// <summary>
    /// Static, so it outlives this instance and scene reloads; only the first Start to run fills
    /// it, with that instance's prefab references.
    /// </summary>
    private static List<List<GameObject>>[] m_levelSegmentTypes = new List<List<GameObject>>[8];
    void Start()
    {

        //Can be changed in between restarts to make things easier or harder.
        m_difficulty = 0.3f;
        


        // Only letter 0 is tested because all eight entries are set together inside this block.
        if (m_levelSegmentTypes[0] == null)
        {

            m_levelSegmentTypes[0] = new List<List<GameObject>>();

            // Letter 0 has eight slots of one prefab each, so it plays in fixed order.
            for (int i = 0; i < 8; ++i)
            {
                m_levelSegmentTypes[0].Add(new List<GameObject>());
            }

            m_levelSegmentTypes[0][0].Add(HOSTutorial1);
            m_levelSegmentTypes[0][1].Add(HOSTutorial2);
            m_levelSegmentTypes[0][2].Add(HOSTutorial3);
            m_levelSegmentTypes[0][3].Add(HOSTutorial4);
            m_levelSegmentTypes[0][4].Add(HOSTutorial5);
            m_levelSegmentTypes[0][5].Add(HOSTutorial6);
            m_levelSegmentTypes[0][6].Add(HOSTutorial7);
            m_levelSegmentTypes[0][7].Add(HOSTutorial8);

            // Letters 1 and 4 have one slot with several candidates, so each pass spawns one
            // randomly chosen prefab.
            m_levelSegmentTypes[1] = new List<List<GameObject>>();
            m_levelSegmentTypes[1].Add(new List<GameObject>());

            m_levelSegmentTypes[1][0].Add(HOS1024Slope1_1);
            m_levelSegmentTypes[1][0].Add(HOS1024Slope2_1);
            m_levelSegmentTypes[1][0].Add(HOS1024Slope2_2);
            m_levelSegmentTypes[1][0].Add(HOS1024Slope3_1);
            m_levelSegmentTypes[1][0].Add(HOS1024Slope4_1);
            m_levelSegmentTypes[1][0].Add(HOS1024Slope5_1);
            m_levelSegmentTypes[1][0].Add(HOS1024Slope6_1);

            // Letters 2 and 3 have three slots, with the same end prefabs on both sides of a
            // random middle.
            m_levelSegmentTypes[2] = new List<List<GameObject>>();
            for (int i = 0; i < 3; ++i)
            {
                m_levelSegmentTypes[2].Add(new List<GameObject>());
            }
            m_levelSegmentTypes[2][0].Add(HOSTransAtoP);
            m_levelSegmentTypes[2][0].Add(HOSTransAtoP1024);

            m_levelSegmentTypes[2][1].Add(HOSPuzE1_1);
            m_levelSegmentTypes[2][1].Add(HOSPuzE2_1);
            m_levelSegmentTypes[2][1].Add(HOSPuzE3_1);
            m_levelSegmentTypes[2][1].Add(HOSPuzE1_2);
            m_levelSegmentTypes[2][1].Add(HOSPuzE2_2);
            m_levelSegmentTypes[2][1].Add(HOSPuzE3_2);

            m_levelSegmentTypes[2][2].Add(HOSTransAtoP);
            m_levelSegmentTypes[2][2].Add(HOSTransAtoP1024);

            m_levelSegmentTypes[3] = new List<List<GameObject>>();
            for (int i = 0; i < 3; ++i)
            {
                m_levelSegmentTypes[3].Add(new List<GameObject>());
            }
            m_levelSegmentTypes[3][0].Add(HOSTransBToP);

            m_levelSegmentTypes[3][1].Add(HOSPuzM1_1);
            m_levelSegmentTypes[3][1].Add(HOSPuzM2_1);
            m_levelSegmentTypes[3][1].Add(HOSPuzM3_1);
            m_levelSegmentTypes[3][1].Add(HOSPuzM4_1);
            m_levelSegmentTypes[3][1].Add(HOSPuzM1_2);

            m_levelSegmentTypes[3][2].Add(HOSTransBToP);

            m_levelSegmentTypes[4] = new List<List<GameObject>>();
            m_levelSegmentTypes[4].Add(new List<GameObject>());

            m_levelSegmentTypes[4][0].Add(HOSSlopeB1_1);
            m_levelSegmentTypes[4][0].Add(HOSSlopeB2_1);
            m_levelSegmentTypes[4][0].Add(HOSSlopeB3_1);
            m_levelSegmentTypes[4][0].Add(HOSSlopeB4_1);
            m_levelSegmentTypes[4][0].Add(HOSSlopeB5_1);

            m_levelSegmentTypes[5] = new List<List<GameObject>>();
            m_levelSegmentTypes[5].Add(new List<GameObject>());

            m_levelSegmentTypes[5][0].Add(HOSSlopeAToB);

            m_levelSegmentTypes[6] = new List<List<GameObject>>();

            m_levelSegmentTypes[6].Add(new List<GameObject>());
            m_levelSegmentTypes[6][0].Add(HOSSlopeBToA);

            //HOSRampUp
            m_levelSegmentTypes[7] = new List<List<GameObject>>();
            // Letter 7 is a fixed thirteen-slot sequence reusing other letters' prefabs; its
            // offsets are chosen by slot number below.
            for (int i = 0; i < 13; ++i)
            {
                m_levelSegmentTypes[7].Add(new List<GameObject>());
            }
            m_levelSegmentTypes[7][0].Add(HOS1024Slope1_1);

            m_levelSegmentTypes[7][1].Add(HOSTransAtoP1024);

            m_levelSegmentTypes[7][2].Add(HOSPuzE2_1);

            m_levelSegmentTypes[7][3].Add(HOSTransAtoP1024);

            m_levelSegmentTypes[7][4].Add(HOS1024Slope5_1);

            m_levelSegmentTypes[7][5].Add(HOS1024Slope2_2);

            m_levelSegmentTypes[7][6].Add(HOSSlopeAToB);
            m_levelSegmentTypes[7][7].Add(HOSSlopeB4_1);
            m_levelSegmentTypes[7][8].Add(HOSSlopeB2_1);

            m_levelSegmentTypes[7][9].Add(HOSTransBToP);

            m_levelSegmentTypes[7][10].Add(HOSPuzM2_1);

            m_levelSegmentTypes[7][11].Add(HOSTransBToP);

            m_levelSegmentTypes[7][12].Add(HOSSlopeBToA);
        }


        // These four seed the queue, so the first spawns destroy them in this order.
        m_levelSegments.Enqueue(GameObject.Find("WorldStart0"));
        m_levelSegments.Enqueue(GameObject.Find("WorldStart1"));
        m_levelSegments.Enqueue(GameObject.Find("WorldStart2"));
        m_levelSegments.Enqueue(GameObject.Find("WorldStart3"));


        // Both indices are 0 here, so the loop runs MoveNext once and Current becomes letter 0's
        // first slot; Current is not valid before a MoveNext.
        m_levelTypeIterator = m_levelSegmentTypes[m_nextLevelSegmentLetter].GetEnumerator();

        for (int i = 0; i <= m_nextLevelSegmentNumber; ++i)
		{
			m_levelTypeIterator.MoveNext();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        // No spawning while the player is dead.
        if (AnoraMovement.m_isDead == true)
        {
            return;
        }

        if (other.tag == "Level Spawner")
        {
            // Integer Random.Range excludes the upper bound, giving 0 to Count - 1.
            int randIndex = UnityEngine.Random.Range(0, m_levelTypeIterator.Current.Count);

			// Re-rolls until the index is unused in this chain. This ends only while an unused
			// candidate remains; chains of at most four against seven and five candidates keep one
			// free.
			if(m_nextLevelSegmentLetter == 1 || m_nextLevelSegmentLetter == 4){
				bool alreadyUsed = true;
				while(alreadyUsed){
					alreadyUsed = false;
					for(int i = 0; i < m_currentChainBlocksUsed.Count; ++i){
						if(m_currentChainBlocksUsed[i] == randIndex){
							randIndex = UnityEngine.Random.Range(0, m_levelTypeIterator.Current.Count);
							alreadyUsed = true;
							break;
						}
					}
				}
				m_currentChainBlocksUsed.Add(randIndex);
            }

            //a
            if (m_nextLevelSegmentLetter == 0)
            {
                // Every letter 0 slot is 10.24 wide. Slot 6 starts at the previous end height and
                // ends 2.56 lower, so slot 7 gets that -2.56 plus its own: from an end of 0, slot
                // 6 gets y offset 0 and slot 7 gets -5.12.
                m_xOffset = 5.12f + m_previousSegmentWidthHalved;
                m_previousSegmentWidthHalved = 5.12f;

                if (m_nextLevelSegmentNumber == 6)
                {
                    m_yOffset = m_previousSegmentYEnd;
                    m_previousSegmentYEnd = -2.56f;
                }
                else
                {
                    m_yOffset = -2.56f + m_previousSegmentYEnd;
                    m_previousSegmentYEnd = 0;
                }
            }

            //b
            else if (m_nextLevelSegmentLetter == 1)
            {
				
					m_xOffset = 5.12f + m_previousSegmentWidthHalved;
					m_previousSegmentWidthHalved = 5.12f;
				
                //Down
                if (randIndex == 0 ||
                    randIndex == 1 ||
                    randIndex == 2 ||
                    randIndex == 5 ||
                    randIndex == 6)
                {
                    // Candidates 0, 1, 2, 5 and 6 start 2.56 lower and end flat; the rest start
                    // level and leave -2.56 as the end height for the next segment.
                    m_yOffset = m_previousSegmentYEnd - 2.56f;
                    m_previousSegmentYEnd = 0;
                }
                //Up
                else
                {
                    m_yOffset = m_previousSegmentYEnd;
                    m_previousSegmentYEnd = -2.56f;
                }
            }
            //c
            else if (m_nextLevelSegmentLetter == 2)
            {
                //Flat
                if (m_nextLevelSegmentNumber == 1)
                {
                    // The middle slot is 20.48 wide and sits 5.12 lower; after a 5.12 half-width
                    // piece x advances 15.36.
                    m_xOffset = 10.24f + m_previousSegmentWidthHalved;
                    m_previousSegmentWidthHalved = 10.24f;

                    m_yOffset = m_previousSegmentYEnd - 5.12f;
                    m_previousSegmentYEnd = 0;
                }
                else if (randIndex == 0)
                {

					
						// Candidate 0 in an end slot is 5.12 wide and drops 1.28; candidate 1
						// falls to the branch below.
						m_xOffset = 2.56f + m_previousSegmentWidthHalved;
						m_previousSegmentWidthHalved = 2.56f;
					

                    m_yOffset = m_previousSegmentYEnd - 1.28f;
                    m_previousSegmentYEnd = 0;
                }
                else
                {
					
						m_xOffset = 5.12f + m_previousSegmentWidthHalved;
						m_previousSegmentWidthHalved = 5.12f;
					

                    m_yOffset = m_previousSegmentYEnd - 2.56f;
                    m_previousSegmentYEnd = 0;
                }
            }

            //d
            else if (m_nextLevelSegmentLetter == 3)
            {
                // Letter 3 always drops 5.12; only the middle slot is 20.48 wide.
                m_yOffset = m_previousSegmentYEnd - 5.12f;
                m_previousSegmentYEnd = 0;

                if (m_nextLevelSegmentNumber == 1)
                {
                    m_xOffset = 10.24f + m_previousSegmentWidthHalved;
                    m_previousSegmentWidthHalved = 10.24f;
                }
                else
                {
                    m_xOffset = 5.12f + m_previousSegmentWidthHalved;
                    m_previousSegmentWidthHalved = 5.12f;
                }
            }
            //e
            else if (m_nextLevelSegmentLetter == 4)
            {
                m_xOffset = 5.12f + m_previousSegmentWidthHalved;
                m_previousSegmentWidthHalved = 5.12f;

                //Down
                if (randIndex == 0 || randIndex == 4)
                {
                    // Candidates 0 and 4 drop 5.12 and the rest 2.56; all end flat.
                    m_yOffset = m_previousSegmentYEnd - 5.12f;
                    m_previousSegmentYEnd = 0;
                }
                //Up
                else
                {
                    m_yOffset = m_previousSegmentYEnd - 2.56f;
                    m_previousSegmentYEnd = 0;
                }

            }

            else if (m_nextLevelSegmentLetter == 7)
            {
                //Up3: a, e, f, h, i
                if (m_nextLevelSegmentNumber == 0 || m_nextLevelSegmentNumber == 4 || m_nextLevelSegmentNumber == 5 || m_nextLevelSegmentNumber == 7 || m_nextLevelSegmentNumber == 8 || m_nextLevelSegmentNumber == 1 || m_nextLevelSegmentNumber == 3)
                {
                    // Slots 0, 1, 3, 4, 5, 7 and 8 drop 2.56; slots 6, 9, 11 and 12 drop 5.12;
                    // slots 2 and 10 drop 5.12 at 20.48 wide. All thirteen slots fall in one
                    // branch.
                    m_xOffset = 5.12f + m_previousSegmentWidthHalved;
                    m_previousSegmentWidthHalved = 5.12f;

                    m_yOffset = m_previousSegmentYEnd - 2.56f;
                    m_previousSegmentYEnd = 0;
                }
                //Down5: g, j, m, l, o, p
                else if (m_nextLevelSegmentNumber == 6 || m_nextLevelSegmentNumber == 12 || m_nextLevelSegmentNumber == 9 || m_nextLevelSegmentNumber == 11)
                {
                    m_xOffset = 5.12f + m_previousSegmentWidthHalved;
                    m_previousSegmentWidthHalved = 5.12f;

                    m_yOffset = m_previousSegmentYEnd - 5.12f;
                    m_previousSegmentYEnd = 0;
                }
                //Down10: n, k
                else if (m_nextLevelSegmentNumber == 2 || m_nextLevelSegmentNumber == 10)
                {
                    m_xOffset = 10.24f + m_previousSegmentWidthHalved;
                    m_previousSegmentWidthHalved = 10.24f;

                    m_yOffset = m_previousSegmentYEnd - 5.12f;
                    m_previousSegmentYEnd = 0;
                }
            }

            //Y - 5.12, X - 5.12
            else
            {//f, g, h, i, j, k, l, m, n, o, p
                // Letters 5 and 6 each have one 10.24-wide slot that drops 5.12.
                m_xOffset = 5.12f + m_previousSegmentWidthHalved;
                m_previousSegmentWidthHalved = 5.12f;

                m_yOffset = m_previousSegmentYEnd - 5.12f;
                m_previousSegmentYEnd = 0;
            }

            // From the initial (20.48, -5.12), a letter 0 slot after an end height of 0 lands at
            // (30.72, -7.68).
            m_nextSegmentPosition = new Vector2(m_nextSegmentPosition.x + m_xOffset, m_nextSegmentPosition.y + m_yOffset);


            // Uses the rotation of the spawner's parent, so the spawner needs a parent transform.
            GameObject newlySpawnedLevelBlock = Instantiate(m_levelTypeIterator.Current[randIndex],
                m_nextSegmentPosition, other.transform.parent.rotation) as GameObject;


			// Advance the slot; a false MoveNext means the letter's sequence is done.
			m_nextLevelSegmentNumber++;
            if (!m_levelTypeIterator.MoveNext())
            {
                 

                m_levelTypeIterator.Dispose();
				// Counts one full pass. The same letter restarts at slot 0 until
				// m_currentChainMaxLength passes are done.
				m_currentChainCurrentLength ++;
				if(m_currentChainCurrentLength == m_currentChainMaxLength){
                    //we determin which one here as well

                    if (m_nextLevelSegmentLetter == 0)
					{
                        // Transitions: 0 to 7, 2 to 1, 3 to 4, 5 to 4, 6 and 7 to 1; from 1 and 4
                        // a random roll decides.
                        m_nextLevelSegmentLetter = 7;
                    }
					else if (m_nextLevelSegmentLetter == 1)
					{
						// A roll in [0, 1] above m_difficulty picks letter 2, about 70 percent of
						// the time at 0.3; otherwise letter 5.
						if(UnityEngine.Random.Range(0.0f, 1.0f) > m_difficulty){
							m_nextLevelSegmentLetter = 2;
						}else{
							m_nextLevelSegmentLetter = 5;
                        }
                    }
					else if (m_nextLevelSegmentLetter == 2)
					{
						m_nextLevelSegmentLetter = 1;
                    }
					else if (m_nextLevelSegmentLetter == 3)
					{
						m_nextLevelSegmentLetter = 4;
                    }
					else if (m_nextLevelSegmentLetter == 4)
					{
						// The same roll picks letter 6; otherwise letter 3 follows, which returns
						// to 4 and can loop.
						if(UnityEngine.Random.Range(0.0f, 1.0f) > m_difficulty){
							m_nextLevelSegmentLetter = 6;
						}else{
							m_nextLevelSegmentLetter = 3;
                        }
                    }
					else if (m_nextLevelSegmentLetter == 5)
					{
						m_nextLevelSegmentLetter = 4;
                    }
					else
					{
						m_nextLevelSegmentLetter = 1;
                    }
                    
					if(m_nextLevelSegmentLetter == 1 || m_nextLevelSegmentLetter == 4){
						// Integer Range excludes 5, so chains of 1 and 4 run 2 to 4 passes;
						// clearing the used list restarts the no-repeat check.
						m_currentChainMaxLength = UnityEngine.Random.Range(2, 5);
						m_currentChainCurrentLength = 0;
						//Clear the m_currentChainBlocksUsed
						m_currentChainBlocksUsed.Clear();
					}else{
						// Every other letter plays its sequence once.
						m_currentChainMaxLength = 1;
						m_currentChainCurrentLength = 0;
					}
				}

				// Restarts at slot 0 of the chosen letter, or the same letter mid-chain; MoveNext
				// makes Current valid again.
				m_levelTypeIterator = m_levelSegmentTypes[m_nextLevelSegmentLetter].GetEnumerator();
                m_levelTypeIterator.MoveNext();
                m_nextLevelSegmentNumber = 0;
            }


            // Drop the oldest live segment for each new one, keeping four.
            Destroy(m_levelSegments.Dequeue());
            m_levelSegments.Enqueue(newlySpawnedLevelBlock);

            // Destroying the spawner means each one triggers only one spawn.
            Destroy(other.gameObject);
        }
    }
}
