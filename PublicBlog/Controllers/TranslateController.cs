/*
 * Manages translation projects. CreateProject splits a submitted text into sentences stored as
 * TranslateTextDetail rows under one TranslateText row, linked by TextID. Index and ListPoint list
 * the projects and their sentences. CeviriYap shows one sentence with machine suggestions and
 * saves the edited version. Both POST actions report the outcome through ViewBag.IsSuccess and
 * ViewBag.ResultMessage instead of redirecting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PublicBlog.Models;
using PublicBlog.Helpers;

namespace PublicBlog.Controllers
{
    public class TranslateController : Controller
    {
        public ActionResult Index()
        {
            List<TextModel> list = new List<TextModel>();
            using (var db = new PublicDBContext())
            {
                list = db.TranslateText.ToList();
            }
            
            return View(list);
        }

        public ActionResult CeviriYap(string id)
        {

            TextDetailUpdateModel model = new TextDetailUpdateModel();
            using (var db = new PublicDBContext())
            {

                // Convert.ToInt32 turns a null id into 0 and throws FormatException for
                // non-numeric text. When no row matches, the empty model built above is rendered.
                var detailId = Convert.ToInt32(id);
                var currentText = db.TranslateTextDetail.FirstOrDefault(p => p.ID == detailId);
                if (currentText != null)
                {
                    List<Translateword> list = new List<Translateword>();
                    // Splitting on single spaces keeps empty pieces where spaces repeat. Each
                    // piece becomes its own GoogleTranslator.GetTranslate call, so a five-word
                    // sentence makes five calls plus one for the whole sentence.
                    var kelimeler = currentText.Cumle.Split(' ');

                    for (int i = 0; i < kelimeler.Length; i++)
                    {
                        var kelime = kelimeler[i];
                        Translateword word = new Translateword();
                        word.Tr = "Google Bilmiyor.";
                        word.En = kelime;
                        var wordTranslation = GoogleTranslator.GetTranslate(kelime, "tr", "en");
                        // A result containing "html" is treated as a failed lookup, so the
                        // placeholder set above is kept.
                        if (!wordTranslation.Contains("html"))
                        {
                            word.Tr = wordTranslation;
                        }
                        
                        list.Add(word);
                    }
                    
                    
                        model=new TextDetailUpdateModel(){
                    Cumle =currentText.Cumle,
                    TextID = currentText.TextID,
                    TranslatedText = currentText.TranslatedText,
                    ID = currentText.ID,
                    StringList = list,
                        TurkceKarsiligi = "Google çeviri yapamadı."};
                        var translation = GoogleTranslator.GetTranslate(model.Cumle, "tr", "en");
                        if (!translation.Contains("html"))
                        {
                            model.TurkceKarsiligi = translation;
                        }
                        
                    
                    
                }
            }
            return View(model);
        }
        [HttpPost]
        [Attributes.CustomAuthorize]
        public ActionResult CeviriYap(TextDetailUpdateModel detail)
        {
            try
            {
                using (var db = new PublicDBContext())
                {
                    // A missing ID gives null here. The resulting exception is caught below and
                    // shown as a save failure.
                    var currenttext = db.TranslateTextDetail.FirstOrDefault(p => p.ID == detail.ID);

                    currenttext.TranslatedText = detail.TranslatedText;
                    currenttext.Cumle = detail.Cumle;
                    try
                    {
                        // If Cumle is null the split throws. The error is swallowed, WordCount
                        // keeps its stored value, and the other fields are still saved.
                        currenttext.WordCount = detail.Cumle.Split(' ').Length;
                    }
                    catch (Exception)
                    {

                    }
                    db.SaveChanges();
                    ViewBag.IsSuccess = true;
                    ViewBag.ResultMessage = "çeviri Kayıt Edildi";

                }
            }
            catch (Exception)
            {
                ViewBag.IsSuccess = false;
                ViewBag.ResultMessage = "Çeviri Kaydedilemedi.";

            }

            // The posted model is rendered back instead of a reloaded row, so fields the form did
            // not send are empty.
            return View(detail);
        }

        public ActionResult ListPoint(string id)
        {
            List<TextDetailModel> list = new List<TextDetailModel>();
            using (var db = new PublicDBContext())
            {
                var textId = Convert.ToInt32(id);
                list = db.TranslateTextDetail.Where(p => p.TextID == textId).ToList();
            }

            return View(list);
        }

        public ActionResult CreateProject()
        {

            return View();
        }

        [HttpPost]
        [Attributes.CustomAuthorize]
        public ActionResult CreateProject(CreateTextModel model)
        {

            try
            {
                using (var db = new PublicDBContext())
                {
                    // A text ending with a period leaves an empty piece behind it, which is no sentence
                    var cumleler = model.Text.Split('.').Where(p => !String.IsNullOrWhiteSpace(p)).ToArray();

                    // Words are counted over the whole text by spaces, while sentences come from
                    // periods. For example, "A b. C d." gives 4 words and 2 sentences. The second
                    // sentence, " C d", keeps its leading space, so its own count below is 3.
                    int words = model.Text.Split(' ').Count();

                    var txt = new TextModel()
                    {
                        IsDeleted = false,
                        CreateDate = DateTime.Now,
                        WordCount = words,
                        PointCount = cumleler.Count(),
                        ProjectName = model.ProjectName
                    };

                    db.TranslateText.Add(txt);

                    // Saving here makes the database assign txt.ID, which every detail row needs
                    // as its TextID.
                    db.SaveChanges();

                    foreach (var item in cumleler)
                    {
                        var wordCount = item.Split(' ').Count();

                        var textdetail = new TextDetailModel()
                        {
                            Cumle = item,
                            WordCount = wordCount,
                            TextID = txt.ID
                        };


                        db.TranslateTextDetail.Add(textdetail);

                        // Each sentence is saved on its own. If one fails, the parent row and
                        // earlier sentences remain stored while the page reports failure.
                        db.SaveChanges();
                    }

                    ViewBag.IsSuccess = true;
                    ViewBag.ResultMessage = "Proje oluşturuldu.";
                }
            }
            catch (Exception)
            {
                ViewBag.IsSuccess = false;
                ViewBag.ResultMessage = "Proje oluşturulamadı.";

            }


            // The view gets no model; only the ViewBag values carry the outcome.
            return View();
        }
    }
}
