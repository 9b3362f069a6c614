/*
 * Builds the vacancy page by hand: search boxes with a Search button, a grid of results, and one
 * text box per Vacancy property with Save and Add buttons. Through IListVacancyView,
 * RetrieveVacancyPresenter, created in CreateChildControls from SiteUrl and ListName, hands
 * results, an opened vacancy and the edit permission back to the three setters. Saves and adds
 * skip the presenter and go straight to ContributeVacancyRepository, then search again. The id of
 * the opened vacancy is kept in view state between the select postback and the save postback, and
 * every step runs through Run, which turns a failure into the message label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DORDATIA.OpenVacancyWebPart.Model;
using DORDATIA.OpenVacancyWebPart.Presenter;
using DORDATIA.OpenVacancyWebPart.View;

namespace DORDATIA.OpenVacancyWebPart
{
    /// <summary>
    /// The web part SharePoint loads: searches the jobs list, opens one vacancy and, where the user
    /// may edit the list, saves it or adds a new one.
    /// </summary>
    public class OpenVacancyWebPart : WebPart, IListVacancyView
    {
        /// <summary>
        /// Vacancy properties shown in the form, in order.
        /// </summary>
        private static readonly string[] _formFields = { "JobTitle", "ShortDescription", "LongDescription", "VacancyType", "Status", "HRContact", "Experience", "JobDetails", "KeySkills", "NumberOfVacancy", "Qualification", "ReferralBonus", "Salary" };

        /// <summary>
        /// Created in CreateChildControls, so OnLoad must call EnsureChildControls before using it.
        /// </summary>
        private RetrieveVacancyPresenter _presenter;
        private readonly TextBox _txtSearchTitle = new TextBox() { ID = "SearchTitle" };
        private readonly DropDownList _ddlVacancyType = new DropDownList() { ID = "SearchVacancyType" };
        private readonly DropDownList _ddlStatus = new DropDownList() { ID = "SearchStatus" };
        /// <summary>
        /// DataKeyNames makes the grid keep each row's ID, which the select handler reads as
        /// SelectedDataKey, so the bound table needs an ID column.
        /// </summary>
        private readonly GridView _grid = new GridView() { ID = "Vacancies", AutoGenerateColumns = false, AutoGenerateSelectButton = true, DataKeyNames = new[] { "ID" } };
        /// <summary>
        /// Filled in _formFields order; each box's ID is a Vacancy property name, which the Vacancy
        /// setter and ReadForm look up by reflection.
        /// </summary>
        private readonly List<TextBox> _form = new List<TextBox>();
        private readonly Button _btnSave = new Button() { ID = "Save", Text = "Save" };
        private readonly Button _btnAdd = new Button() { ID = "Add", Text = "Add" };
        private readonly Label _lblMessage = new Label() { ID = "Message" };

        /// <summary>
        /// The grid's columns are added before view state is tracked, so postbacks don't add them again.
        /// </summary>
        public OpenVacancyWebPart()
        {
            foreach (string _strField in new[] { "JobTitle", "VacancyType", "Status" })
                _grid.Columns.Add(new BoundField() { DataField = _strField, HeaderText = _strField });
        }

        /// <summary>
        /// Shared personalization keeps one value for every user, set in the web part's property
        /// editor.
        /// </summary>
        [WebBrowsable, Personalizable(PersonalizationScope.Shared)]
        public string SiteUrl { get; set; }

        [WebBrowsable, Personalizable(PersonalizationScope.Shared)]
        public string ListName { get; set; }

        /// <summary>
        /// Mono's WebPart.Direction throws NotImplementedException, and Panel reads it when it renders.
        /// </summary>
        public override ContentDirection Direction
        {
            get { return ContentDirection.NotSet; }
            // Setting is ignored, so the getter always reports NotSet.
            set { }
        }

        public DataTable Vacancies
        {
            set
            {
                // Binding happens at once, whenever the presenter assigns a table.
                _grid.DataSource = value;
                _grid.DataBind();
            }
        }

        public Vacancy Vacancy
        {
            set
            {
                // Kept in view state so that the Save postback, which builds the page again, still
                // knows which item to write.
                ViewState["ID"] = value.ID;
                // Each box shows the property named by its ID; a null property becomes "" and a
                // ReferralBonus of 500 becomes "500".
                foreach (TextBox _txtField in _form)
                    _txtField.Text = Convert.ToString(typeof(Vacancy).GetProperty(_txtField.ID).GetValue(value, null));
            }
        }

        public bool Permission
        {
            // Save and Add show or hide together; the form boxes stay visible either way.
            set { _btnSave.Visible = _btnAdd.Visible = value; }
        }

        protected override void CreateChildControls()
        {
            // SiteUrl and ListName are read here, so they must be set before the child controls
            // are built.
            _presenter = new RetrieveVacancyPresenter(this, SiteUrl, ListName);

            // This item has an empty value, which Search passes to the presenter as the type
            // filter.
            _ddlVacancyType.Items.Add(new ListItem("Any type", ""));
            // Adding a plain string makes text and value the same, so the presenter receives "Full
            // Time" itself.
            _ddlVacancyType.Items.Add("Full Time");
            _ddlVacancyType.Items.Add("Part Time");
            _ddlStatus.Items.Add(new ListItem("Any status", ""));
            _ddlStatus.Items.Add("Open");
            _ddlStatus.Items.Add("Closed");
            Button _btnSearch = new Button() { ID = "Search", Text = "Search" };
            // Runs only on a Search postback; OnLoad searches by itself only on the first request.
            _btnSearch.Click += (s, e) => Run(Search);
            foreach (Control _oControl in new Control[] { _txtSearchTitle, _ddlVacancyType, _ddlStatus, _btnSearch, _lblMessage, _grid })
                Controls.Add(_oControl);

            // The presenter is given the ID key of the row the user selected.
            _grid.SelectedIndexChanged += (s, e) => Run(() => _presenter.GetVacancyById(Convert.ToInt32(_grid.SelectedDataKey.Value)));

            foreach (string _strField in _formFields)
            {
                TextBox _txtField = new TextBox() { ID = _strField };
                _form.Add(_txtField);
                Controls.Add(new LiteralControl("<br/>" + _strField + " "));
                Controls.Add(_txtField);
            }
            Controls.Add(new LiteralControl("<br/>"));
            // After a save or an add, the list is searched again so that it shows the change.
            _btnSave.Click += (s, e) => Run(() => { new ContributeVacancyRepository().EditVacancy(SiteUrl, ListName, ReadForm(Convert.ToInt32(ViewState["ID"]))); Search(); });
            // Add passes id 0, which AddNewVacancy does not use.
            _btnAdd.Click += (s, e) => Run(() => { new ContributeVacancyRepository().AddNewVacancy(SiteUrl, ListName, ReadForm(0)); Search(); });
            Controls.Add(_btnSave);
            Controls.Add(_btnAdd);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Builds the child controls, and with them _presenter, if they do not exist yet.
            EnsureChildControls();
            // Runs on every request before any click handler, since ASP.NET raises postback events
            // after OnLoad.
            Run(_presenter.CheckPermission);
            // On a postback the grid keeps its rows from view state, and the list is searched
            // again only when Search, Save or Add is clicked.
            if (!Page.IsPostBack)
                Run(Search);
        }

        private void Search()
        {
            // The current box and list values are read, so a search after a save repeats the
            // filters the user last entered.
            _presenter.SearchVacancy(_txtSearchTitle.Text, _ddlVacancyType.SelectedValue, _ddlStatus.SelectedValue);
        }

        private Vacancy ReadForm(int id)
        {
            Vacancy _vacancy = new Vacancy() { ID = id };
            foreach (TextBox _txtField in _form)
            {
                PropertyInfo _oProperty = typeof(Vacancy).GetProperty(_txtField.ID);
                // Each text is converted to its property's type: for ReferralBonus "500" gives
                // 500, while "" or "abc" throws FormatException, which Run shows as the message.
                // ID keeps the given id because no box is named ID.
                _oProperty.SetValue(_vacancy, Convert.ChangeType(_txtField.Text, _oProperty.PropertyType), null);
            }
            return _vacancy;
        }

        /// <summary>
        /// Runs a step of the page and shows its failure as a message instead of an error page.
        /// </summary>
        private void Run(Action step)
        {
            try
            {
                step();
                // Each successful step clears the label, so the text shown comes from the last
                // step run.
                _lblMessage.Text = "";
            }
            catch (Exception ex)
            {
                // Only the message is shown; the exception is neither logged nor thrown again.
                _lblMessage.Text = ex.Message;
            }
        }
    }
}
