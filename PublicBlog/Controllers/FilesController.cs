/*
 * Serves an MVC blog's file and music features: it shows and streams stored downloads, accepts
 * uploads, imports audio from YouTube links, and lists and rates music. Every action opens its own
 * PublicDBContext, reads or writes the Files or Musics table, and maps the stored Path or FilePath
 * onto the Uploads or Musics folder. Files are saved to disk under a lowercased MD5 name made from
 * the title plus a new GUID, and the database keeps only that name. MediaToolkit's Engine reads
 * durations and makes thumbnails from files after they are written.
 */
namespace PublicBlog.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web.Mvc;
    using MediaToolkit;
    using MediaToolkit.Model;
    using MediaToolkit.Options;
    using Helpers.Extentions;
    using Attributes;
    using Models;
    using YoutubeExtractor;
    using Helpers.FileManagement;
    using Helpers.StateManagement;
    using System.Text.RegularExpressions;
    using System.Web.Helpers;
    using Helpers.JavascriptHelper;

    public class FilesController : Controller
    {
        #region Download

	/// <summary>
	/// Shows the download page for one file. A missing id, or a deleted or unknown file, redirects
	/// home. A non-numeric id throws a FormatException from Convert.ToInt32.
	/// </summary>
	public ActionResult DownloadFile(string fileID)
	{
	    if (string.IsNullOrEmpty(fileID))
            return RedirectToAction("Index", "Home");
	    using (var context = new PublicDBContext())
	    {     
		var id = Convert.ToInt32(fileID);
		var filesObj = context.Files.FirstOrDefault(p => p.ID == id && !p.IsDeleted);
		if(filesObj != null)
		{
		    ViewBag.Title = filesObj.Name + " indir";
		    ViewBag.FileName = filesObj.Name;
		}
		else 
            return RedirectToAction("Index", "Home");
	    }
	    ViewBag.FileID = fileID;
	    return View();  
	}

	[CustomAuthorize]
	public ActionResult GetFile(string fileID)
	{
	    using (var context = new PublicDBContext())
	    {   
		var id = Convert.ToInt32(fileID);
		var filesObj = context.Files.FirstOrDefault(p => p.ID == id && !p.IsDeleted);
		if (filesObj != null)
		{
		    string downloadingFileName = filesObj.Path;

		    // Path is a file name relative to the Uploads folder, as stored by the upload action.
		    string folderPath = Server.MapPath("/Uploads/");
		    
		    string filePath = Path.Combine(folderPath, downloadingFileName);
		    var fi = new FileInfo(filePath);
		    // The download count goes up only when the file really exists on disk. A missing row
		    // or file falls through to the Download view.
		    if(fi.Exists)
		    {
			filesObj.DownloadCount = filesObj.DownloadCount + 1;
			context.SaveChanges();
			// The client gets the display name in URL form plus the stored extension, not the
			// hashed name on disk.
			return File(filePath, Filehelpers.GetMimeType(fi.Extension, false), filesObj.Name.ToSeoUrl() + fi.Extension);
		    }
		}
	    }
	    return View("Download");
	}

	#endregion

	#region Addfiles

	[CustomAuthorize(Roles = "Admin,Uploader")]
	public ActionResult AddFile()
	{
	    return View();
	}

	#endregion

	#region Music

	[CustomAuthorize(Roles = "Admin")]
	public ActionResult ListenMusic()
	{
	    var context = new PublicDBContext();
	    var music = context.Musics.Where(p => !p.IsDeleted).OrderByDescending(p => p.Rating).ToList();
	    // ToList has already loaded the rows, so the context can be disposed before the loop.
	    context.Dispose();
	    List<PlayerListObject> list = new List<PlayerListObject>();
	    foreach (var item in music)
	    {
		// The duration uses only the Minutes and Seconds parts, so 3 min 5 s becomes "3:05". The
		// rating swaps a decimal comma for a dot, so "4,5" becomes "4.5".
		list.Add(new PlayerListObject()
		{
		    artist = item.Artist,
		    buy = "javascript:void(0)",
		    cover = "yok.jpg",
		    duration = (string.Format("{0}:{1:00}", item.Duration.Minutes, item.Duration.Seconds)),
		    mp3 = "/Musics/" + item.FilePath,
		    oga = "/Musics/" + item.FilePath,
		    price = string.Format("<span id=\"RemoveSongButton\" songID=\"{0}\">Sil</span>", item.ID),
		    rating = item.Rating.ToString().Replace(",", "."),
		    title = item.Title,
		    Id = item.ID.ToString()
		});
	    }
	    ViewBag.MusicList = list.ToJSON();
	    return View(music);
	}

	[CustomAuthorize(Roles = "Admin,Uploader")]
	[HttpPost]
	public JsonResult AddFile(FileModel model)
	{
	    try
	    {
		string[] RecognizedContentTypes = new string[] { "image/gif", "image/jpeg", "image/png", "audio/mpeg", "video/mp4", "application/x-zip-compressed", "application/pdf", "application/octet-stream", "application/x-bittorrent" };
		// The results are handled as extensions: the check below trims a leading dot from each and
		// compares it with the file's extension.
		var acceptableTypes = RecognizedContentTypes.Select(type => Filehelpers.GetMimeType(type, true)).ToList();
		if (model.File == null || model.File.ContentLength == 0)
		    return new JsonResult() { Data = new { IsSuccess = false, Message = "Dosya algılanamadı. Lütfen dosya seçiniz." } };
		else if (!RecognizedContentTypes.Contains(model.File.ContentType))
		    return new JsonResult() { Data = new { IsSuccess = false, Message = "Yalnızca şu uzantılı dosyaları seçebilirsiniz. (" + string.Join(" - ", acceptableTypes) + ")" } };

		if (model.File != null && model.File.ContentLength > 0)
		{
		    // Split always returns at least one element, so a name with no dot reaches the length
		    // check and is rejected there. For "clip.final.MP4" the extension is "MP4", which
		    // matches case-insensitively.
		    var nameParts = model.File.FileName.Split('.');
		    if (nameParts.Any())
		    {
			var extension = nameParts.LastOrDefault();
			if (nameParts.Length < 2 || !acceptableTypes.Any(type => string.Equals((type ?? string.Empty).TrimStart('.'), extension, StringComparison.OrdinalIgnoreCase)))
			    return new JsonResult() { Data = new { IsSuccess = false, Message = "Yalnızca şu uzantılı dosyaları seçebilirsiniz. (" + string.Join(" - ", acceptableTypes) + ")" } };
			// A new GUID makes the disk name unique even when two uploads share a display name.
			// The whole result, extension included, is lowercased.
			string uploadLoc = Crypto.Hash(model.FileName + Guid.NewGuid(), "md5") + "." + extension;
			uploadLoc = uploadLoc.ToLower();
			var local = Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/Uploads"), uploadLoc);
			model.File.SaveAs(local);
			using (var context = new PublicDBContext())
			{
			    var file = new PublicBlog.Models.Files() { IsDeleted = false, CreateUser = StateManager.UserProfile.ID, CreateDate = DateTime.Now, Name = model.FileName, Path = uploadLoc, DownloadCount = 0 };
			    if (string.Equals(extension, "mp4", StringComparison.OrdinalIgnoreCase))
			    {
				using (var engine = new Engine())
				{
				    var thumbnail = uploadLoc + "_thumbnail.jpg";
				    var outputFile = new MediaFile { Filename = Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/Uploads"), thumbnail) };
				    var inputFile = new MediaFile { Filename = local };
				    engine.GetMetadata(inputFile);
				    // The thumbnail is taken at half the duration, so a 90-second video gives a
				    // frame at 45 seconds. GetMetadata must run first to fill Duration.
				    var options = new ConversionOptions { Seek = TimeSpan.FromSeconds(inputFile.Metadata.Duration.TotalSeconds / 2) };
				    engine.GetThumbnail(inputFile, outputFile, options);
				    file.Duration = inputFile.Metadata.Duration;
				    file.Thumbnail = thumbnail;
				}
			    }
			    context.Files.Add(file);
			    context.SaveChanges();
			}
		    }
		    else
		    {
			return new JsonResult() { Data = new { IsSuccess = false, Message = "Yalnızca şu uzantılı dosyaları seçebilirsiniz. (" + string.Join(" - ", acceptableTypes) + ")" } };
		    }
		}
		return new JsonResult() { Data = new { Success = true, Message = "Dosya başarıyla kayıt edildi." } };
	    }
	    catch (Exception ex)
	    {
		return new JsonResult() { Data = new { IsSuccess = false, Message = ex.ToString() } };
	    }
	}

	[CustomAuthorize(Roles = "Admin,Uploader")]
	public JsonResult GetImageList()
	{
	    List<ImageModel> list = new List<ImageModel>();
	    list.Add(new ImageModel() { folder = "test", image = "image", thumb = "thumb" });
	    list.Add(new ImageModel() { folder = "test2", image = "image2", thumb = "thumb2" });
	    list.Add(new ImageModel() { folder = "test3", image = "image3", thumb = "thumb" });
	    return new JsonResult() { Data = list.ToJSON() };
	}

	[CustomAuthorize(Roles = "Admin,Uploader")]
	public ActionResult GetYoutubeContent()
	{
	    return View();
	}

	[CustomAuthorize(Roles = "Admin,Uploader")]
	[HttpPost]
	public ActionResult GetYoutubeContent(YoutubeModel model)
	{
	    try
	    {
		using (var context = new PublicDBContext())
		{
		    // A link already stored in ReferenceURL is skipped with no message, and the same view
		    // is returned.
		    if (!context.Musics.Any(p => p.ReferenceURL == model.YoutubeLink))
		    {
			IEnumerable<VideoInfo> videoInfos = DownloadUrlResolver.GetDownloadUrls(model.YoutubeLink);
			// Picks the extractable stream with the highest audio bitrate. If there is none, First
			// throws, and the catch adds the model error.
			VideoInfo video = videoInfos.Where(info => info.CanExtractAudio).OrderByDescending(info => info.AudioBitrate).First();
			// The download URL has to be decrypted before AudioDownloader can use it.
			if (video.RequiresDecryption)
			    DownloadUrlResolver.DecryptDownloadUrl(video);
			/*
			 * Create the audio downloader.
			 * The first argument is the video where the audio should be extracted from.
			 * The second argument is the path to save the audio file.
			 */
                        var name = RemoveIllegalPathCharacters(video.Title);
                        // The title has invalid path characters removed and is kept as Title. The
                        // disk name is a hash of it plus a GUID, followed by the extension the
                        // stream reports.
                        var fileName = Crypto.Hash(name + Guid.NewGuid(), "md5").ToLower();
                        var fullFileName = fileName + video.AudioExtension;
			var savePath = Path.Combine(Request.RequestContext.HttpContext.Server.MapPath("~/Musics"), fullFileName);
			var audioDownloader = new AudioDownloader(video, savePath);
			audioDownloader.Execute();
			TimeSpan videoLength = new TimeSpan();
			using (var engine = new Engine())
			{
			    MediaFile mediaFile = new MediaFile() { Filename = savePath };
			    engine.GetMetadata(mediaFile);
			    videoLength = mediaFile.Metadata.Duration;
			}
			var fileInfo = new FileInfo(savePath);
			// Size is in kilobytes rounded to two places, so 3,145,728 bytes gives 3072. Duration
			// comes from the saved file, not from the video information.
			var music = new Music()
			{
			    CreateDate = DateTime.Now,
			    UserID = StateManager.UserProfile.ID,
			    ListenCount = 0,
			    IsDeleted = false,
			    FilePath = fullFileName,
			    Size = Math.Round(fileInfo.Length / 1024.0, 2), // KB
			    Duration = videoLength,
			    Title = name,
			    Artist = "Bilinmiyor",
			    ReferenceURL = model.YoutubeLink
			};
			context.Musics.Add(music);
			context.SaveChanges();
		    }
		}
	    }
	    catch
	    {
		ModelState.AddModelError(string.Empty, "Müzik alınamadı. Lütfen bağlantıyı kontrol ediniz.");
	    }
	    return View();
	}

	[CustomAuthorize]
	[HttpPost]
	public JsonResult SetAudioRate(string rateString, string songIdString)
	{
	    double rate = 0;
	    int songId = 0;
	    // Dots become commas before parsing, so "4.5" is read as 4,5 where the comma is the
	    // decimal mark. This is the reverse of the swap made when the list is built.
	    if (double.TryParse(rateString.Replace(".", ","), out rate))
	    {
		if (int.TryParse(songIdString, out songId))
		{
		    using (var context = new PublicDBContext())
		    {
			// An unknown song id changes nothing, and the action still returns "ok".
			var music = context.Musics.FirstOrDefault(p => p.ID == songId);
			if(music != null)
			    music.Rating = rate;
			context.SaveChanges();
		    }
		}
		else
		    return new JsonResult() { Data = "Hata".ToJSON() };
	    }
	    else
		return new JsonResult() { Data = "Hata".ToJSON() };
	    return new JsonResult() { Data = "ok".ToJSON() };
	}

	static string RemoveIllegalPathCharacters(string path)
	{
	    // Builds one regex character class from every invalid file-name and path character, with
	    // each escaped. On Windows, "a/b:c" becomes "abc".
	    string regexSearch = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
	    Regex r = new Regex(string.Format("[{0}]", Regex.Escape(regexSearch)));
	    return r.Replace(path, "");
	}

	#endregion
    }
}
