/*
 * Displays a countdown: ShowImpl stores the view model, and Update copies its countValue text into
 * the label every frame.
 */
using UnityEngine;
using Runner.UI.ViewModels;

namespace Runner.UI
{
public class CountDownView : View<CountDownViewModel>
{
    [SerializeField] UILabel m_number;

    protected override void ShowImpl(CountDownViewModel model)
    {
        this.m_model = model;
    }
    protected override void DismissImpl()
    {
    }

    void Update()
    {
        m_number.text = model.countValue;
    }
}
}
