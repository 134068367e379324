/*
 * Lets the user drag from one hero to a spot or an enemy to order that hero to move or attack. A
 * touch beginning on a Player collider selects that hero and caches its agent, line, shooter and
 * data. While the finger moves, the line runs from the hero to the pointed spot and the shared
 * highlighter canvas shows over enemies. On release the hero fires at an enemy or walks to a
 * ground point. One marker per hero is kept in an array indexed by CharakterID, which
 * PlayerMovementDoubleTab also fills through the public methods.
 */
using UnityEngine;
using UnityEngine.AI;

public class PlayerMovementManager : MonoBehaviour {

    private GameObject highLighter;
    private Rigidbody touchedRgb;
    private NavMeshAgent touchedAgent;
    private LineRenderer moveLine;
    private ShootWithParticles shooter;
    private CharakterData currentCharData;
    private CharakterID currentCharID;
    /// <summary>
    /// Set when a touch begins on a hero and cleared on release; the Moved and Ended branches act
    /// only while it is set, and PlayerMovementDoubleTab reads it.
    /// </summary>
    private bool playerTouched;
    private Transform targetedEnemy;
    private GameObject[] currentMoveToHighligther;
    private CharakterData[] selectedCharakterData;
    private CharakterID[] currentCharIds;

    void Start() {
        // One slot per CharakterID value, so (int)charID indexes a hero's marker directly.
        currentMoveToHighligther = new GameObject[System.Enum.GetNames(typeof(CharakterID)).Length];
        highLighter = FindObjectOfType<HighLighter>().gameObject;
        // The enemy highlighter stays hidden until a drag passes over an enemy.
        highLighter.GetComponent<Canvas>().enabled = false;

        selectedCharakterData = AllCharakterDataHolder.instance.GetSelectedChars();

        // Kept in the same order as selectedCharakterData, so index j pairs an ID with its data.
        currentCharIds = new CharakterID[selectedCharakterData.Length];
        for (int i = 0; i < currentCharIds.Length; i++) {
            currentCharIds[i] = selectedCharakterData[i].charID;
        }
    }

    public bool IsPlayerTouched() {
        return playerTouched;
    }

    public void DestroyMoveHighlighter(CharakterID charID) {
        Destroy(currentMoveToHighligther[(int)charID]);
    }

    public void DestroyAllMoveHighlighter() {
        for (int i = 0; i < System.Enum.GetNames(typeof(CharakterID)).Length; i++) {
            if (currentMoveToHighligther[i] != null) {
                Destroy(currentMoveToHighligther[i]);
            }
        }
    }

    void Update() {
        
        // Every touch is handled, but the selection fields are shared, so a second finger
        // beginning on a hero replaces the first selection.
        for (int i = 0; i < Input.touchCount; ++i) {

            if (Input.GetTouch(i).phase == TouchPhase.Began) {

                if (moveLine != null) {
                    // Hides the previous hero's line before a new touch may pick another hero.
                    moveLine.enabled = false;
                }

                RaycastHit[] rayHits;
                Ray shootRay = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);

                rayHits = Physics.RaycastAll(shootRay, 100);
                for (int j = 0; j < rayHits.Length; j++) {
                    // The first Player-tagged collider along the ray wins.
                    if (rayHits[j].collider.CompareTag("Player")) {
                        touchedAgent = rayHits[j].collider.GetComponent<NavMeshAgent>();
                        moveLine = rayHits[j].collider.GetComponentInChildren<LineRenderer>();

                        touchedRgb = rayHits[j].collider.GetComponent<Rigidbody>();
                        shooter = rayHits[j].collider.GetComponent<ShootWithParticles>();
                        currentCharData = rayHits[j].collider.GetComponent<Player>().GetCharakterData();
                        currentCharID = currentCharData.charID;
                        rayHits[j].collider.GetComponent<OnPlayerTouch>().OnTouch();
                        // The line starts at the hero but stays hidden until the finger moves.
                        moveLine.SetPosition(0, touchedRgb.position);
                        moveLine.enabled = false;

                        playerTouched = true;
                        break;
                    }
                }
            }

            if (Input.GetTouch(i).phase == TouchPhase.Moved) {
                if (playerTouched) {
                    Vector3 linePosition = touchedRgb.position;
                    // Raised one unit so the line starts above the hero's rigidbody position.
                    linePosition.y += 1;
                    moveLine.SetPosition(0, linePosition);

                    bool enemyHit = false;
                    RaycastHit[] rayHits;
                    Ray shootRay = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);

                    rayHits = Physics.RaycastAll(shootRay, 100);
                    for (int j = 0; j < rayHits.Length; ++j) {

                        // Each hit in ray order moves the line end until an enemy is reached,
                        // which snaps the end to the enemy's own position.
                        moveLine.SetPosition(1, rayHits[j].point);
                        moveLine.enabled = true;

                        if (rayHits[j].collider.CompareTag("Enemy")) {
                            moveLine.SetPosition(1, rayHits[j].collider.transform.position);
                            highLighter.transform.position = rayHits[j].collider.transform.position;
                            highLighter.GetComponent<Canvas>().enabled = true;
                            enemyHit = true;
                            break;
                        }
                    }

                    for (int j = 0; j < rayHits.Length; j++) {
                        // With no enemy, the first Ground hit sets the end point and hides the
                        // highlighter; if neither tag is hit, the line ends at the last hit.
                        if (!enemyHit && rayHits[j].collider.CompareTag("Ground")) {
                            moveLine.SetPosition(1, rayHits[j].point);
                            highLighter.GetComponent<Canvas>().enabled = false;
                            break;
                        }
                    }
                    
                    moveLine.enabled = true;
                }
            }

            if (Input.GetTouch(i).phase == TouchPhase.Ended) {

                if (playerTouched) {

                    bool enemyHit = false;
                    // Cleared first so the release is handled once, even if nothing is hit.
                    playerTouched = false;
                    moveLine.enabled = false;
                    highLighter.GetComponent<Canvas>().enabled = false;

                    RaycastHit[] rayHits;
                    Ray shootRay = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);

                    rayHits = Physics.RaycastAll(shootRay, 100);
                    for (int j = 0; j < rayHits.Length; j++) {
                        if (rayHits[j].collider.CompareTag("Enemy")) {

                            targetedEnemy = rayHits[j].transform;
                            shooter.TryToShootAt(targetedEnemy);
                            enemyHit = true;

                            // A hero has at most one marker: the old one is destroyed before the
                            // new one is made.
                            if(currentMoveToHighligther[(int)currentCharID] != null) {
                                Destroy(currentMoveToHighligther[(int)currentCharID]);
                            }

                            // Parented to the enemy so the marker moves with it.
                            currentMoveToHighligther[(int)currentCharID] = Instantiate(currentCharData.MovaAndAttackHighlighter, targetedEnemy);
                            break;
                        }
                    }

                    for (int j = 0; j < rayHits.Length; j++) {
                        if (!enemyHit && rayHits[j].collider.CompareTag("Ground")) {
                            if(touchedAgent != null) {
                                touchedAgent.destination = rayHits[j].point;
                                touchedAgent.isStopped = false;
                            }
                            // Moving stops the hero's firing, and the marker is placed at the
                            // ground point with no rotation.
                            shooter.StopShooting();

                            if (currentMoveToHighligther[(int)currentCharID] != null) {
                                Destroy(currentMoveToHighligther[(int)currentCharID]);
                            }

                            currentMoveToHighligther[(int)currentCharID] = Instantiate(currentCharData.MovaAndAttackHighlighter, rayHits[j].point, Quaternion.identity);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gives each selected hero a new marker parented to the transform, in the slot of its ID;
    /// existing markers are not destroyed here, so callers clear them first.
    /// </summary>
    public void SpawnBothMovehighlighter(Transform transform) {
        for (int i = 0; i < currentMoveToHighligther.Length; i++) {
            for (int j = 0; j < currentCharIds.Length; j++) {
                if (i == (int)currentCharIds[j]) {
                    currentMoveToHighligther[i] = Instantiate(selectedCharakterData[j].MovaAndAttackHighlighter, transform);
                }
            }
        }
    }

    /// <summary>
    /// Works like the Transform overload, but places the markers at a world position with no
    /// rotation.
    /// </summary>
    public void SpawnBothMovehighlighter(Vector3 position) {
        for (int i = 0; i < currentMoveToHighligther.Length; i++) {
            for (int j = 0; j < currentCharIds.Length; j++) {
                if (i == (int)currentCharIds[j]) {
                    currentMoveToHighligther[i] = Instantiate(selectedCharakterData[j].MovaAndAttackHighlighter, position, Quaternion.identity);
                }
            }
        }
    }
}
