using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Evaluation and proctoring: the proctors' scores and the results panel.
public class EvaluationTests : PracticeSession
{
    // From the last exam on to the evaluation, whose results panel lists every proctor.
    static UIRatingPanel OpenResults()
    {
        Click("PelraRixBrowser/NEXT");
        RunUntilOutline("Evaluation");
        return Object.FindObjectOfType<UIRatingPanel>();
    }

    static Dictionary<string, PracticeItem> Rows(UIRatingPanel panel)
    {
        var rows = new Dictionary<string, PracticeItem>();
        foreach (var row in panel.m_ItemContent.GetComponentsInChildren<PracticeItem>())
            rows.Add(row.m_Title.text, row);
        return rows;
    }

    [Fact]
    public void TheScoreOfAnExamReachesTheResultsAndItsDetails()
    {
        OpenExam(4);
        Type("WavelengthInputField", "400");
        NextExam();
        var panel = OpenResults();

        Assert.True(panel.gameObject.activeSelf);
        var rows = Rows(panel);
        Assert.Equal(6, rows.Count);
        var spectroscopy = rows["분광 실험"];
        Assert.Equal(("1 / 3", "5 / 20", "실패"), (spectroscopy.m_Count.text, spectroscopy.m_Score.text, spectroscopy.m_Status.text));
        Assert.Equal("-", rows["안전보호구 착용"].m_Status.text);
        Assert.Equal("5 / 115", panel.m_TotalScore.text);

        Assert.True(Host.Click(spectroscopy.transform.Find("DetailsButton").gameObject));
        Host.Step();
        Assert.True(panel.m_DetailsPanel.activeSelf);
        Assert.Equal("분광 실험", panel.m_DetailsTitle.text);
        var details = panel.m_DetailContent.GetComponentsInChildren<PracticeDetailItem>();
        Assert.Equal(3, details.Length);
        Assert.Equal(("측정 파장 입력", "성공", "5"), (details[0].m_Title.text, details[0].m_Status.text, details[0].m_Count.text));
        Assert.Equal(Color.green, details[0].m_Status.color);
        Assert.Equal(("-", "-"), (details[1].m_Status.text, details[1].m_Count.text));
    }

    // The sample flask, its cap off, is held up with the move tool and poured into a waste bottle:
    // only the acid bottle counts, and the rating shows on the results and in the exam's details.
    [Theory]
    [InlineData("WasteLiquidBottle_Acid", "1 / 2", "5 / 10", "성공", "5")]
    [InlineData("WasteLiquidBottle_Alkali", "0 / 2", "0 / 10", "실패", "-")]
    public void TheWastePouredInTheArrangementExamReachesTheResults(string bottle, string count, string score, string status, string points)
    {
        OpenExam(5);
        Click("Erlenmeyer Flask Sample_Cap");
        Host.Step(150);
        Click("MOVE_OBJECT");
        Click("Erlenmeyer Flask Sample");
        Host.Step(100);
        Click("MOVE_OBJECT");
        Click(bottle);
        Host.Step(600);
        Assert.Equal(0f, GameObject.Find("Erlenmeyer Flask Sample/Liquid").GetComponent<LiquidVolumeFX.LiquidVolume>().level);

        var panel = OpenResults();
        var arrangement = Rows(panel)["실험실 정리"];
        Assert.Equal((count, score, "실패"), (arrangement.m_Count.text, arrangement.m_Score.text, arrangement.m_Status.text));
        Assert.True(Host.Click(arrangement.transform.Find("DetailsButton").gameObject));
        Host.Step();
        var liquid = panel.m_DetailContent.GetComponentsInChildren<PracticeDetailItem>()[1];
        Assert.Equal(("폐액 처리", status, points), (liquid.m_Title.text, liquid.m_Status.text, liquid.m_Count.text));
    }

    // A passed row is kept; a failed one may be rated again, a fail adding its deduction; an unknown
    // row changes nothing; a reset clears the rows and the score.
    [Fact]
    public void AProctorKeepsPassedRowsAndRatesFailedOnesAgain()
    {
        OpenExam(4);
        var proctor = Object.FindObjectOfType<ProctorSpectroscopyExperiment>();
        proctor.UpdateStatus("UVVIS.VALUE", true, 0, -2);
        proctor.UpdateStatus("UVVIS.VALUE", false, 10);
        proctor.UpdateStatus("UVVIS.WAVELENGTH", false, 5);
        proctor.UpdateStatus("UVVIS.WAVELENGTH", true, 0, -3);
        proctor.UpdateStatus("UVVIS.UNKNOWN", false, 7);

        Assert.Equal(13, proctor.Score);
        Assert.Equal(("성공", 10), (Row(proctor, "UVVIS.VALUE").Status, Row(proctor, "UVVIS.VALUE").CheckCount));
        Assert.Equal(("성공", 5), (Row(proctor, "UVVIS.WAVELENGTH").Status, Row(proctor, "UVVIS.WAVELENGTH").CheckCount));

        proctor.ResetStatus();
        Assert.Equal(0, proctor.Score);
        Assert.All(proctor.ProctorItems, item => Assert.Equal((string.Empty, 0), (item.Status, item.CheckCount)));
    }

    // An exam passes only when every row passed; coming back to the results lists each proctor once.
    [Fact]
    public void ReturningToTheResultsListsEachProctorOnceWithItsStatus()
    {
        OpenExam(5);
        var safety = Object.FindObjectOfType<ProctorSafetyWearing>();
        foreach (var row in safety.ProctorItems)
            safety.UpdateStatus(row.ID, false, 5);
        var panel = OpenResults();
        var first = Rows(panel);
        Click("PelraRixBrowser/PREVIOUS");
        RunUntilOutline("LaboratoryArrangements");
        OpenResults();

        var rows = Rows(panel);
        Assert.Equal(6, rows.Count);
        Assert.All(first.Values, row => Assert.True(row == null));
        Assert.Equal(("성공", "4 / 4", "20 / 20"), (rows["안전보호구 착용"].m_Status.text, rows["안전보호구 착용"].m_Count.text, rows["안전보호구 착용"].m_Score.text));
        Assert.Equal(Color.green, rows["안전보호구 착용"].m_Status.color);
        Assert.Equal(("실패", "0 / 2"), (rows["실험실 정리"].m_Status.text, rows["실험실 정리"].m_Count.text));
        Assert.Equal("20 / 115", panel.m_TotalScore.text);
    }
}
