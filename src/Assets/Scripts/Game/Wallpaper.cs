/*
 * Shows nine thumbnail GUITextures and lets the user open one as a large image over a darkened
 * backdrop. ClickImg loads the large texture from Resources and starts the inherited timer. Update
 * then grows the big texture from the thumbnail rect to imgBigRect while black and big fade in,
 * and shows the close button at the end. ClickClose or ClickBlack runs the same interpolation
 * backwards and resets state when it finishes, while ClickBig swaps to the next image in place.
 * activeImageIndex is -1 when nothing is open, and otherwise it is the shared index into imgRects
 * and imagesBigNames.
 */
using UnityEngine;

public class Wallpapers : CalculatePercent {

    /// <summary>
    /// Selects which direction Update animates.
    /// </summary>
    private bool isImageAnimateToBig;

    public Rect imgBigRect;

    public GUITexture black;
    public GUITexture big;
    public GUITexture bigCloseBtn;

    private int activeImageIndex = -1;

    public Rect[] imgRects = new Rect[9];

    public GUITexture[] imgs = new GUITexture[9];

    public string[] imagesBigNames;

    public bool IsBigShowing {
        // The backdrop is active from ClickImg until the closing animation finishes, so this also
        // reads true while the image is opening or closing.
        get { return black.gameObject.activeSelf; }
    }

    public float fadeTime = 0.3f;

    public void Show() {
        for(int i=0;i<9;i++) {
            imgs[i].gameObject.SetActive(true);
        }

        // The rects are converted in place by Globals.ResizeUI on each call to Show.
        int tempCount = imgRects.Length;
        for(int i=0; i<tempCount; i++) {
            imgRects[i] = Globals.ResizeUI(imgRects[i]);
        }
        imgBigRect = Globals.ResizeUI(imgBigRect);
    }

    public void Hide() {
        for(int i=0; i<9; i++) {
            imgs[i].gameObject.SetActive(false);
        }
        big.gameObject.SetActive(false);
        black.gameObject.SetActive(false);
        bigCloseBtn.gameObject.SetActive(false);
    }

    public void HideDestroy() {
        Hide();
        // The loaded big image is unloaded before the object is destroyed.
        if(big.texture!=null)
            Resources.UnloadAsset(big.texture);
        Destroy(gameObject);
    }

    public void SetUIAlpha(float alpha) {
        for(int i=0;i<9;i++) {
            UIBaseElement.SetGUITextureAlpha(imgs[i],alpha);
        }
    }

    public void ClickImg(int index) {
        print("-0-0-0-0-0");
        // Ignored while an image is open or animating, so only one image is active at a time.
        if(activeImageIndex!=-1)
            return;
        activeImageIndex = index;
        isImageAnimateToBig=true;
        UIBaseElement.SetGUITextureAlpha(black,0f);
        black.gameObject.SetActive(true);
        print("----------");
        // The previous big texture is unloaded before the next one is loaded, so at most one large
        // image is held at once.
        if(big.texture!=null)
            Resources.UnloadAsset(big.texture);
        big.texture = Resources.Load("Wallpapers/"+imagesBigNames[activeImageIndex]) as Texture;
        UIBaseElement.SetGUITextureAlpha(big,0f);
        big.gameObject.SetActive(true);

        time = fadeTime;
        StartCalculate();
    }

    public void ClickClose() {
        print("aaa");
        isImageAnimateToBig = false;
        bigCloseBtn.gameObject.SetActive(false);
        time = fadeTime;
        StartCalculate();
    }

    public void ClickBlack() {
        // Uses the first touch, so a touch must be present; taps inside the big image do not close
        // it.
        Vector2 p = Input.touches[0].position;
        if(big.pixelInset.Contains(p)) {
            return;
        }
        print("aaa");
        isImageAnimateToBig = false;
        bigCloseBtn.gameObject.SetActive(false);
        time = fadeTime;
        StartCalculate();

    }

    public void ClickBig() {
        Vector2 p = Input.touches[0].position;
        Rect closeBtn = bigCloseBtn.pixelInset;
        if(closeBtn.Contains(p)) {
            return;
        }
        print("ssssss");
        // Wraps from 8 back to 0, so imagesBigNames needs at least nine entries.
        activeImageIndex++;
        if(activeImageIndex>8)
            activeImageIndex= 0;

        if(big.texture!=null)
            Resources.UnloadAsset(big.texture);
        big.texture = Resources.Load("Wallpapers/"+imagesBigNames[activeImageIndex]) as Texture;
    }

    protected override void Update () {
        base.Update();
        if(isRunning) {
            if(isImageAnimateToBig) {
                // Opening uses p = currentPercent and closing uses 1 - currentPercent, so the same
                // lerp runs in both directions. The backdrop reaches only half alpha; for example,
                // closing at currentPercent 0.4 gives p = 0.6 and a black alpha of 0.3.
                float p = Mathf.Clamp01(currentPercent);
                Rect temp = new Rect(StrategyGuide.LerpValue(imgRects[activeImageIndex].x, imgBigRect.x, p),
                                     StrategyGuide.LerpValue(imgRects[activeImageIndex].y, imgBigRect.y, p),
                                     StrategyGuide.LerpValue(imgRects[activeImageIndex].width, imgBigRect.width, p),
                                     StrategyGuide.LerpValue(imgRects[activeImageIndex].height, imgBigRect.height, p));
                big.pixelInset = temp;
                UIBaseElement.SetGUITextureAlpha(black,p * 0.5f);
                UIBaseElement.SetGUITextureAlpha(big,p);

                if(p>=1f) {
                    bigCloseBtn.gameObject.SetActive(true);
                    StopCalculate();
                }
            }
            else {
                float p = Mathf.Clamp01(1f-currentPercent);
                Rect temp = new Rect(StrategyGuide.LerpValue(imgRects[activeImageIndex].x, imgBigRect.x, p),
                                     StrategyGuide.LerpValue(imgRects[activeImageIndex].y, imgBigRect.y, p),
                                     StrategyGuide.LerpValue(imgRects[activeImageIndex].width, imgBigRect.width, p),
                                     StrategyGuide.LerpValue(imgRects[activeImageIndex].height, imgBigRect.height, p));
                big.pixelInset = temp;
                UIBaseElement.SetGUITextureAlpha(black,p * 0.5f);
                UIBaseElement.SetGUITextureAlpha(big,p);

                if(p<=0f) {
                    StopCalculate();
                    black.gameObject.SetActive(false);
                    // The index is reset only when closing ends, which lets ClickImg accept the
                    // next tap.
                    activeImageIndex = -1;
                    big.gameObject.SetActive(false);
                    Resources.UnloadAsset(big.texture);
                    big.texture = null;
                }
            }
        }
    }
}
