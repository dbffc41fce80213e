/*
 * Keeps the camera centred on the hero each frame, then shifts it so its view stays inside a fixed
 * level rectangle centred on the origin. Zoom level zoomType maps to an orthographic size of 14.5
 * − 2.5·zoomType. ZoomFromPlayer animates the size toward that target in a coroutine that
 * re-aligns the view every step. Instance is set in Awake so other scripts can reach the camera.
 */
using UnityEngine;
using System.Collections;

public class CameraDynamic : MonoBehaviour {
    public enum Direction { Up, Down, Left, Right }
    private Vector3 rayPoint = new Vector3();

    public GameObject Hero;

    public static CameraDynamic Instance { get; private set; }

    private RaycastHit hit;
    private Camera camera;
    private IEnumerator coroutine;

    /// <summary>
    /// orthographicSize is the zoom target that CameraZoomChanging moves toward, which can differ
    /// from the camera's current size during an animation.
    /// </summary>
    public float orthographicSize = 6, zoomValueX = 6, zoomValueY = 2;
    public int zoomType = 3;

    void Awake() {
        Instance = this;
    }

    void Start() {
        camera = GetComponent<Camera>();
        // Starting at zoom 0 gives size 14.5, whatever zoomType the inspector set.
        ChangeZoomType(0);
    }

	void Update () {
        // A disabled camera neither follows the hero nor clamps; ChangeZoomType re-enables it.
        if (!gameObject.GetComponent<Camera>().enabled) return;

        transform.position = new Vector3(Hero.transform.position.x, Hero.transform.position.y, -10);
        AlignCamera();
    }

    public void ChangeZoomType(int zoomType) {
        this.zoomType = zoomType;
        gameObject.GetComponent<Camera>().enabled = true;
        // Example: zoomType 0 gives 14.5 and zoomType 3 gives 7.
        gameObject.GetComponent<Camera>().orthographicSize = 14.5f - zoomType * 2.5f;
        orthographicSize = 14.5f - zoomType * 2.5f;
    }

    public void ZoomFromPlayer(float finalZoom) {
        gameObject.GetComponent<Camera>().orthographicSize = Constants.DEFAULT_CAMERA_ORTHOGRAPHIC_SIZE;
        // Stopping the running animation first keeps two coroutines from changing the size at
        // once.
        if (coroutine != null)
            StopCoroutine(coroutine);
        orthographicSize = 14.5f - zoomType * 2.5f;
        // Zoom 0 grows from 6 up to 14.5; any other zoom starts wide at 14.5 and shrinks to its
        // target, e.g. 7 for zoomType 3.
        if (zoomType == 0) {
            coroutine = CameraZoomChanging(true, finalZoom);
        } else {
            gameObject.GetComponent<Camera>().orthographicSize = 14.5f;
            coroutine = CameraZoomChanging(false, finalZoom);
        }
        StartCoroutine(coroutine);
    }

    private IEnumerator CameraZoomChanging(bool isZoomOut, float finalZoom) {
        if(isZoomOut) {
            // The size changes by CAMERA_ZOOM_DECREASE_SPEED units per second in either direction,
            // and the loop ends on the first frame that reaches or passes the target.
            while (gameObject.GetComponent<Camera>().orthographicSize < this.orthographicSize) {
                gameObject.GetComponent<Camera>().orthographicSize += Constants.CAMERA_ZOOM_DECREASE_SPEED * Time.deltaTime;
                AlignCamera();
                yield return null;
            }
        } else {
            while (gameObject.GetComponent<Camera>().orthographicSize > this.orthographicSize) {
                gameObject.GetComponent<Camera>().orthographicSize -= Constants.CAMERA_ZOOM_DECREASE_SPEED * Time.deltaTime;
                AlignCamera();
                yield return null;
            }
        }
    }

    private void AlignCamera() {
        // camH and camW are the visible height and width. Example: size 7 and aspect 16:9 give 14
        // by about 24.9, so the centre can move right only to (52 − 24.9) / 2 ≈ 13.6 before the
        // view's edge meets x = 26.
        float camH = 2 * camera.orthographicSize;
        float camW = camH * camera.aspect;
        float X, Y;
        X = this.gameObject.transform.position.x;
        Y = this.gameObject.transform.position.y;
        if (Constants.LEVEL_CAMERA_VISION_WIDTH / 2 < this.gameObject.transform.position.x + camW / 2)
            X = (Constants.LEVEL_CAMERA_VISION_WIDTH - camW) / 2;
        if (Constants.LEVEL_CAMERA_VISION_WIDTH / 2 < -(this.gameObject.transform.position.x - camW / 2))
            X = -(Constants.LEVEL_CAMERA_VISION_WIDTH - camW) / 2;
        if (Constants.LEVEL_CAMERA_VISION_HEIGHT / 2 < this.gameObject.transform.position.y + camH / 2)
            Y = (Constants.LEVEL_CAMERA_VISION_HEIGHT - camH) / 2;
        if (Constants.LEVEL_CAMERA_VISION_HEIGHT / 2 < -(this.gameObject.transform.position.y - camH / 2))
            Y = -(Constants.LEVEL_CAMERA_VISION_HEIGHT - camH) / 2;
        this.gameObject.transform.position = new Vector3(X, Y, this.gameObject.transform.position.z);
    }
}
