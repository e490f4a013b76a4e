// PublicBlog page scripts (jQuery). Loaded by the ~/bundles/jquery bundle.
$(function () {
    function answerText(data) {
        return typeof data === "string" ? data : JSON.stringify(data);
    }

    // Role/RoleManagement: load Role/Create (AJAX partial) into the page.
    var roleContainer = $("#roleFormContainer");
    if (roleContainer.length) {
        roleContainer.load(roleContainer.data("url"));
    }

    // Role/_CreateRole: post the form, show the JSON answer (message = created role, success = error text).
    $(document).on("submit", "#createRoleForm", function (e) {
        e.preventDefault();
        var form = $(this);
        $.post(form.attr("action"), form.serialize(), function (data) {
            var text = data.success ? data.success
                : (data.hasOwnProperty("success") ? data.message + " rolü eklendi." : data.message);
            form.find("#createRoleResult").text(text);
        }, "json");
    });

    // Music/Index: load Music/Create (AJAX partial) into the page.
    $(document).on("click", "#newPlayListButton", function () {
        $("#playListFormContainer").load($(this).data("url"));
    });

    // Music/_CreatePlayListForm: post the form, show ResultMessage or ResultError.
    $(document).on("submit", "#createPlayListForm", function (e) {
        e.preventDefault();
        var form = $(this);
        $.post(form.attr("action"), form.serialize(), function (data) {
            form.find("#createPlayListResult").text(data.ResultError || data.ResultMessage || data.message || "");
        }, "json");
    });

    // Music/Index: delete a playlist.
    $(document).on("click", ".deletePlayList", function () {
        var button = $(this);
        $.post(button.data("url"), { playListID: button.data("id") }, function (data) {
            $("#playListResult").text(data.ResultError || data.ResultMessage || data.message || "");
            if (data.ResultMessage && !data.ResultError) {
                button.closest("li").remove();
            }
        }, "json");
    });

    // Files/ListenMusic: post a rating (rateString, songIdString) to Files/SetAudioRate.
    $(document).on("submit", ".rateForm", function (e) {
        e.preventDefault();
        var form = $(this);
        $.post(form.attr("action"), form.serialize(), function (data) {
            var text = answerText(data.message || data).replace(/"/g, "");
            form.find(".rateResult").text(text === "ok" ? "Puanınız kaydedildi." : "Hata: " + text);
        }, "json");
    });

    // Files/AddFile: submit the multipart form with jquery.form, show the JSON answer's Message.
    $(document).on("submit", "#addFileForm", function (e) {
        if (!$.fn.ajaxSubmit) {
            return; // jquery.form missing: plain post
        }
        e.preventDefault();
        $(this).ajaxSubmit({
            dataType: "json",
            success: function (data) {
                $("#addFileResult").text(data.Message || data.message || "");
            },
            error: function (xhr) {
                $("#addFileResult").text("Dosya yüklenemedi (" + xhr.status + ").");
            }
        });
    });
});
