/*
 * Moves or attacks with both heroes at once when the screen is double tapped. It waits for
 * CharSetup's event before finding the Player objects with their agents and shooters. In Update it
 * counts single-finger taps outside UI and accepts a second tap within half a second and six
 * pixels of the first. An Enemy hit makes every shooter fire at it; otherwise a Ground hit sends
 * every agent near that point, and PlayerMovementManager redraws the markers in both cases.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;


public class PlayerMovementDoubleTab : MonoBehaviour {
    
    private CharSetup charsetup;
    private PlayerMovementManager baseMovementManager;
    private Player[] players;
    private NavMeshAgent[] agents;
    private ShootWithParticles[] shooters;
    private Transform targetedEnemy;
    /// <summary>
    /// The arrays are sized for two heroes, and FindPlayers fills one slot per Player found.
    /// </summary>
    private const int PLAYERCOUNT = 2;
    private bool charIsSetup;
    private bool enemyHit;
    private int tapCount;
    private float timeForDoubleTap;
    private float maxDoubleTapTime = 0.5f;
    private float maxTapDistance = 6f;
    private Vector2 firstTapPosition;
    private Vector3 playerPosition;
    private Vector3 cameraPosition;
    private Vector3 playerDirektion;

    private void OnEnable() {
        agents = new NavMeshAgent[PLAYERCOUNT];
        shooters = new ShootWithParticles[PLAYERCOUNT];
        charsetup = FindObjectOfType<CharSetup>();
        // Update does nothing until FindPlayers has run and set charIsSetup.
        charsetup.charIsSetup += FindPlayers;
    }

    private void OnDisable() {
        charsetup.charIsSetup -= FindPlayers;
    }

    void Update() {
        if (charIsSetup) {
            if(Input.touchCount == 1 && !IsPointerOverUIObject()) {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Ended) {
                    tapCount++;
                }

                if (tapCount == 1 && touch.phase == TouchPhase.Ended) {
                    bool enemyClicked = CheckIfEnemyGotHit(ref touch);

                    // A single tap that lifts off a touched hero without hitting an enemy ends a
                    // drag handled by PlayerMovementManager, so it does not start a double tap.
                    if (baseMovementManager.IsPlayerTouched() && !enemyClicked) {
                        tapCount = 0;
                        return;
                    }
                    firstTapPosition = touch.position;
                    // The second tap must come by this time; once it passes, the check at the end
                    // of Update resets the count.
                    timeForDoubleTap = Time.time + maxDoubleTapTime;
                }

                else if (tapCount == 2 && Time.time <= timeForDoubleTap) {

                    // Touch positions are in screen pixels, so the two taps must land within 6
                    // pixels of each other.
                    bool tapDistanceIsOk = Vector2.Distance(touch.position, firstTapPosition) <= maxTapDistance;
                    
                    if (!tapDistanceIsOk) {
                        tapCount = 0;
                        return;
                    }

                    enemyHit = false;
                    RaycastHit[] rayHits;
                    Ray shootRay = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    
                    rayHits = Physics.RaycastAll(shootRay, 100);
                    for (int i = 0; i < rayHits.Length; i++) {
                        if (rayHits[i].collider.CompareTag("Enemy")) {
                            
                            targetedEnemy = rayHits[i].transform;
                            // Old markers are destroyed first because SpawnBothMovehighlighter
                            // only adds new ones.
                            baseMovementManager.DestroyAllMoveHighlighter();
                            baseMovementManager.SpawnBothMovehighlighter(targetedEnemy);
                            for (int j = 0; j < shooters.Length; j++) {
                                shooters[j].TryToShootAt(targetedEnemy);
                            }
                            enemyHit = true;
                            break;
                        }
                    }

                    for (int i = 0; i < rayHits.Length; i++) {
                        // The ground is used only when no enemy lay along the ray.
                        if (!enemyHit && rayHits[i].collider.CompareTag("Ground")) {

                            for (int j = 0; j < agents.Length; j++) {
                                shooters[j].StopShooting();

                                cameraPosition = Camera.main.transform.position;
                                playerPosition = agents[j].gameObject.transform.position;
                                // Each agent's target is pushed 3 units past the tap along the
                                // flat camera-to-hero direction, so the heroes end at different
                                // spots; with the camera due south of a hero, that hero stops 3
                                // units north of the tap.
                                playerDirektion = playerPosition - cameraPosition;
                                playerDirektion.y = 0;
                                playerDirektion = playerDirektion.normalized;

                                agents[j].destination = rayHits[i].point + (playerDirektion * 3);
                                agents[j].isStopped = false;
                            }

                            baseMovementManager.DestroyAllMoveHighlighter();
                            baseMovementManager.SpawnBothMovehighlighter(rayHits[i].point);
                            break; 
                        }
                    }

                    // Reset after any accepted second tap, whether or not anything was hit.
                    tapCount = 0;
                }
            }
            // This also clears a lone first tap once its window has passed.
            if(Time.time > timeForDoubleTap) {
                tapCount = 0;
            }
        }
    }

    private static bool CheckIfEnemyGotHit(ref Touch touch) {
        bool enemyClicked = false;
        RaycastHit[] rayHits;
        Ray shootRay = Camera.main.ScreenPointToRay(touch.position);

        // Casts up to 100 units through every collider, so an enemy behind another object still
        // counts.
        rayHits = Physics.RaycastAll(shootRay, 100);
        for (int i = 0; i < rayHits.Length; i++) {
            if (rayHits[i].collider.CompareTag("Enemy")) {
                enemyClicked = true;
                break;
            }
        }

        return enemyClicked;
    }

    private void FindPlayers() {
        players = FindObjectsOfType<Player>();
        baseMovementManager = FindObjectOfType<PlayerMovementManager>();
        for (int i =0; i < players.Length; i++) {
            // agents[i] and shooters[i] come from the same Player, so index i pairs a hero's
            // movement with its firing.
            agents[i] = players[i].GetComponent<NavMeshAgent>();
            shooters[i] = players[i].GetComponent<ShootWithParticles>();
        }
        charIsSetup = true;
    }

    public void ResetTapCounter() {
        tapCount = 0;
    }

    private bool IsPointerOverUIObject() {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        // Any UI element under the mouse position blocks the tap.
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
}
