/*
 * Turns mouse input on the five digital pipette buttons into volume and plunger actions on
 * SubStagePipette. The volume is kept only as text in the m_VolumeText labels: the wheel and
 * SetVolume parse a label, step it, clamp it to that button's range and write it back. Holding a
 * button past one second sets first or second stop from Update, based on GetPipetteStatus, and
 * releasing can then set the matching release position. OnMouseDown, Update and OnMouseUp share
 * mouseDown and lastClickTime.
 */
using UnityEngine;
using UnityEngine.UI;
using StoryMaker;
using StoryMaker.Data;

public class PipetteWheelControl : MonoBehaviour
{
  /// <summary>
  /// Labels for buttons Digital_Pipet_Button1 to 5 at indices 0 to 4; each change parses and
  /// rewrites the text, so it must hold a parseable number.
  /// </summary>
  public GameObject[] m_VolumeText;
  public GameObject[] m_PipetteButton;

  GameObject m_Pipette;
  GameObject m_Pipette_Button;
  SubStagePipette m_SubStagePipetteScript;

  /// <summary>
  /// Elapsed seconds since the last press or release, not a timestamp: zeroed in OnMouseDown and
  /// OnMouseUp and grown by deltaTime in Update.
  /// </summary>
  float lastClickTime;
  float catchTime = 1.0f;
  float fNumber;
  bool mouseDown = false;

  // Start is called before the first frame update
  void Start()
  {
    // Only these two story types look up SubStagePipette; OnMouseOver, OnMouseUp, SetVolume and
    // Update's hold branch call into it, so they depend on one of these types being active.
    if (SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.EXERCISE || SingleSceneObject<PelraRixManager>.G.ActiveContentStoryType == StoryType.AAS_EXERCISE)
    {
      m_SubStagePipetteScript = GameObject.Find("Substage Pipette").gameObject.GetComponent<SubStagePipette>();
    }
  }

  // Update is called once per frame
  void Update()
  {
    lastClickTime += Time.deltaTime;
    if (mouseDown)
    {
      switch (gameObject.name)
      {
        case "Digital_Pipet_Button1":
          m_Pipette_Button = m_PipetteButton[0];
          break;
        case "Digital_Pipet_Button2":
          m_Pipette_Button = m_PipetteButton[1];
          break;
        case "Digital_Pipet_Button3":
          m_Pipette_Button = m_PipetteButton[2];
          break;
        case "Digital_Pipet_Button4":
          m_Pipette_Button = m_PipetteButton[3];
          break;
        case "Digital_Pipet_Button5":
          m_Pipette_Button = m_PipetteButton[4];
          break;
      }

      // Once held over one second this runs on every following frame until release, so the Set
      // call repeats for as long as the status stays the same.
      if (lastClickTime > 1.0f)
      {
        switch (m_SubStagePipetteScript.GetPipetteStatus())
        {
          case Pipette_Stat.None:
            m_SubStagePipetteScript.SetFirstStopSelectedPipette(gameObject);
            break;
          case Pipette_Stat.FirstStop:
            break;
          case Pipette_Stat.ReleasePosition:
            m_SubStagePipetteScript.SetSecondStopSelectedPipette(gameObject);
            break;
          case Pipette_Stat.SecondStop:
            break;
        }
      }
    }
  }

  void OnMouseOver()
  {
    if (GCameraDirector.IsOverUIObject())
      return;

    if (this.enabled == false)
      return;

    // Volume editing happens only while the stage waits at PIPETTE_VOLUME_LOCK_CLICK; in any other
    // status hovering does nothing, not even the camera lock.
    if (m_SubStagePipetteScript.GetStageStatus() == PipetteStageStatus.PIPETTE_VOLUME_LOCK_CLICK)
    {
      // Taken on every hovered frame and released in OnMouseExit.
      SingleSceneObject<GCameraDirector>.G.Lock();

      m_Pipette = this.gameObject.transform.parent.gameObject;

      // The wheel axis is nonzero only on frames with wheel movement, so each such frame steps the
      // volume once.
      if (Input.GetAxis("Mouse ScrollWheel") < 0)
      {
        switch (gameObject.name)
        {
          case "Digital_Pipet_Button1":
            if (m_SubStagePipetteScript.GetVolumeLock(0) == false)
            {
              fNumber = float.Parse(m_VolumeText[0].GetComponent<Text>().text);
              // The step is 0.01 plus the frame time. E.g. "10.00" at deltaTime 0.016: 10 - 0.026
              // = 9.974, written back as "9.97"; from "2.01" the result 1.984 is clamped to 2 and
              // shown as "2.00".
              fNumber -= 0.01f + Time.deltaTime;
              if (fNumber < 2)
                fNumber = 2;
              m_VolumeText[0].GetComponent<Text>().text = fNumber.ToString("N2");
            }
            break;
          case "Digital_Pipet_Button2":
            if (m_SubStagePipetteScript.GetVolumeLock(1) == false)
            {
              fNumber = float.Parse(m_VolumeText[1].GetComponent<Text>().text);
              fNumber -= 0.01f + Time.deltaTime;
              if (fNumber < 10)
                fNumber = 10;
              m_VolumeText[1].GetComponent<Text>().text = fNumber.ToString("N2");
            }
            break;
          case "Digital_Pipet_Button3":
            if (m_SubStagePipetteScript.GetVolumeLock(2) == false)
            {
              fNumber = float.Parse(m_VolumeText[2].GetComponent<Text>().text);
              fNumber -= 0.01f + Time.deltaTime;
              if (fNumber < 20)
                fNumber = 20;
              m_VolumeText[2].GetComponent<Text>().text = fNumber.ToString("N2");
            }
            break;
          case "Digital_Pipet_Button4":
            if (m_SubStagePipetteScript.GetVolumeLock(3) == false)
            {
              fNumber = float.Parse(m_VolumeText[3].GetComponent<Text>().text);
              fNumber -= 0.01f + Time.deltaTime;
              if (fNumber < 100)
                fNumber = 100;
              // Under a culture with comma grouping, N formats write 1000 as "1,000.0";
              // float.Parse's default number style accepts the separator on the next read.
              m_VolumeText[3].GetComponent<Text>().text = fNumber.ToString("N1");
            }
            break;
          case "Digital_Pipet_Button5":
            if (m_SubStagePipetteScript.GetVolumeLock(4) == false)
            {
              fNumber = float.Parse(m_VolumeText[4].GetComponent<Text>().text);
              fNumber -= 0.01f + Time.deltaTime;
              if (fNumber < 500)
                fNumber = 500;
              m_VolumeText[4].GetComponent<Text>().text = fNumber.ToString("N1");
            }
            break;
        }
      }
      // Mirror of the branch above with upper bounds 20, 100, 200, 1000 and 5000 for buttons 1 to
      // 5, against lower bounds 2, 10, 20, 100 and 500 there.
      if(Input.GetAxis("Mouse ScrollWheel") > 0)
      {
        switch (gameObject.name)
        {
          case "Digital_Pipet_Button1":
            if (m_SubStagePipetteScript.GetVolumeLock(0) == false)
            {
              fNumber = float.Parse(m_VolumeText[0].GetComponent<Text>().text);
              fNumber += 0.01f + Time.deltaTime;
              if (fNumber > 20)
                fNumber = 20;
              m_VolumeText[0].GetComponent<Text>().text = fNumber.ToString("N2");
            }
            break;
          case "Digital_Pipet_Button2":
            if (m_SubStagePipetteScript.GetVolumeLock(1) == false)
            {
              fNumber = float.Parse(m_VolumeText[1].GetComponent<Text>().text);
              fNumber += 0.01f + Time.deltaTime;
              if (fNumber > 100)
                fNumber = 100;
              m_VolumeText[1].GetComponent<Text>().text = fNumber.ToString("N2");
            }
            break;
          case "Digital_Pipet_Button3":
            if (m_SubStagePipetteScript.GetVolumeLock(2) == false)
            {
              fNumber = float.Parse(m_VolumeText[2].GetComponent<Text>().text);
              fNumber += 0.01f + Time.deltaTime;
              if (fNumber > 200)
                fNumber = 200;
              m_VolumeText[2].GetComponent<Text>().text = fNumber.ToString("N2");
            }
            break;
          case "Digital_Pipet_Button4":
            if (m_SubStagePipetteScript.GetVolumeLock(3) == false)
            {
              fNumber = float.Parse(m_VolumeText[3].GetComponent<Text>().text);
              fNumber += 0.01f + Time.deltaTime;
              if (fNumber > 1000)
                fNumber = 1000;
              m_VolumeText[3].GetComponent<Text>().text = fNumber.ToString("N1");
            }
            break;
          case "Digital_Pipet_Button5":
            if (m_SubStagePipetteScript.GetVolumeLock(4) == false)
            {
              fNumber = float.Parse(m_VolumeText[4].GetComponent<Text>().text);
              fNumber += 0.01f + Time.deltaTime;
              if (fNumber > 5000)
                fNumber = 5000;
              m_VolumeText[4].GetComponent<Text>().text = fNumber.ToString("N1");
            }
            break;
        }
      }
      // Called on every hovered frame in this status, whether or not the wheel moved.
      m_SubStagePipetteScript.SettingVolumeSelectedPipette(gameObject);
    }
  }

  /// <summary>
  /// Releases the camera lock taken in OnMouseOver once the pointer leaves the button, onto UI too.
  /// </summary>
  void OnMouseExit()
  {
    if (this.enabled == false)
      return;
    SingleSceneObject<GCameraDirector>.G.UnLock();
  }

  void OnMouseDown()
  {
    if (GCameraDirector.IsOverUIObject())
      return;

    if (this.enabled == false)
      return;

    lastClickTime = 0;
    mouseDown = true;
  }

  void OnMouseUp()
  {
    // Cleared before the early returns so a release over UI or while disabled still stops Update's
    // hold branch.
    mouseDown = false;
    if (GCameraDirector.IsOverUIObject())
      return;

    if (this.enabled == false)
      return;
    
    // lastClickTime holds time held, so Time.time minus it is about the game time when the press
    // began, and the branch runs when that is later than catchTime. E.g. pressed at 5.0 s and
    // released at 6.5 s: 6.5 - 1.5 = 5.0 > 1.0.
    if (Time.time - lastClickTime > catchTime)
    {
      switch (m_SubStagePipetteScript.GetPipetteStatus())
      {
        case Pipette_Stat.None:
          break;
        case Pipette_Stat.FirstStop:
          m_SubStagePipetteScript.SetFirstReleasePositionSetPipette(gameObject);
          break;
        case Pipette_Stat.ReleasePosition:
          break;
        case Pipette_Stat.SecondStop:
          m_SubStagePipetteScript.SetSecondReleasePositionSetPipette(gameObject);
          break;
      }
    }
    else
    {

    }
    mouseDown = false;
    lastClickTime = 0.0f;
  }

  /// <summary>
  /// Steps the volume of index 0 to 4 down only: by 1.01 plus frame time for indices 0 to 2 and
  /// 10.01 plus frame time for 3 and 4, with the wheel's lower bounds. E.g. index 3 at "150.0" with
  /// deltaTime 0.02 gives 139.97, shown "140.0". A locked index or one outside 0 to 4 is left
  /// unchanged, and SettingVolumeSelectedPipette is not called.
  /// </summary>
  public void SetVolume(int index) 
  {
    if (m_SubStagePipetteScript.GetVolumeLock(index) == false)
    {
      switch (index)
      {
        case 0:
          fNumber = float.Parse(m_VolumeText[index].GetComponent<Text>().text);
          fNumber -= 1.01f + Time.deltaTime;
          if (fNumber < 2)
            fNumber = 2;
          m_VolumeText[index].GetComponent<Text>().text = fNumber.ToString("N2");
          break;
        case 1:
          fNumber = float.Parse(m_VolumeText[index].GetComponent<Text>().text);
          fNumber -= 1.01f + Time.deltaTime;
          if (fNumber < 10)
            fNumber = 10;
          m_VolumeText[index].GetComponent<Text>().text = fNumber.ToString("N2");
          break;
        case 2:
          fNumber = float.Parse(m_VolumeText[index].GetComponent<Text>().text);
          fNumber -= 1.01f + Time.deltaTime;
          if (fNumber < 20)
            fNumber = 20;
          m_VolumeText[index].GetComponent<Text>().text = fNumber.ToString("N2");
          break;
        case 3:
          fNumber = float.Parse(m_VolumeText[index].GetComponent<Text>().text);
          fNumber -= 10.01f + Time.deltaTime;
          if (fNumber < 100)
            fNumber = 100;
          m_VolumeText[index].GetComponent<Text>().text = fNumber.ToString("N1");
          break;
        case 4:
          fNumber = float.Parse(m_VolumeText[index].GetComponent<Text>().text);
          fNumber -= 10.01f + Time.deltaTime;
          if (fNumber < 500)
            fNumber = 500;
          m_VolumeText[index].GetComponent<Text>().text = fNumber.ToString("N1");
          break;
      }
    }
  }
}
