using System;
using System.IO;
using System.Web;
using System.Web.UI.HtmlControls;

// Saves a posted file under a new unique name.
public class upload
{
    // The messages Up's result points at: saved, no file chosen.
    public string[] Resup = { "<script language='javascript'>alert('文件上传成功！')</script>", "<script language='javascript'>alert('请选择要上传的文件！')</script>" };

    // The saved file's path: the folder and the new name.
    public string s = "";

    public string Up(HtmlInputFile file, string folder)
    {
        if (file.PostedFile == null || file.PostedFile.FileName == "")
        {
            return "1";
        }
        string path = HttpContext.Current.Server.MapPath(folder);
        Directory.CreateDirectory(path);
        string name = Guid.NewGuid().ToString("N") + Path.GetExtension(file.PostedFile.FileName);
        file.PostedFile.SaveAs(Path.Combine(path, name));
        s = folder + name;
        return "0";
    }
}
