import re

from conftest import Form


def options(page, name):
    select = re.search(r'<select[^>]* name="%s"[^>]*>(.*?)</select>' % name, page, re.S).group(1)
    return re.findall(r'<option[^>]*>([^<]*)</option>', select)


def test_news_list_shows_class_names_filters_and_pages(admin, db):
    db("insert into DB_Newsclass (classid, classname) values (1, '公司新闻'), (2, '行业动态')")
    for i in range(11):
        db("insert into DB_News (typeid, newsname) values (1, ?)", 'apple %d' % i)
    db("insert into DB_News (newsid, typeid, newsname, visible, isnew) values (20, 2, 'pear', 0, 1)")
    db("insert into DB_News (typeid, newsname, languages) values (2, 'english only', 2)")
    page = admin.open('title/news.aspx')
    assert '总计 12个记录' in page and '共 2页' in page and '<td>公司新闻</td>' in page and 'english only' not in page
    page = admin.submit(target='btnNext')
    assert '当前第 2页' in page and 'pear' in page and 'apple 0' not in page
    page = admin.submit(target='ddlCurrentPage', ddlCurrentPage='1')
    assert '当前第 1页' in page and 'apple 0' in page and 'pear' not in page
    page = admin.submit('ImageButton1', typeid='2')
    assert '总计 1个记录' in page and '<td>行业动态</td>' in page and 'apple' not in page
    assert 'href="/news_01.aspx?id=20"' in page and 'action=no1&amp;nid=20' in page and 'action=yes2&amp;nid=20' in page
    page = admin.submit('ImageButton1', typeid='0', keyword='apple 1')
    assert '总计 2个记录' in page and 'href="/help_01.aspx?typeid=1&amp;id=' in page


def test_news_row_actions_toggle_and_delete_with_product_links(admin, db):
    db("insert into DB_News (newsid, newsname, visible, isnew) values (1, 'a', 1, 0), (2, 'b', 1, 0)")
    db("insert into DB_Pronew (proid, newsid) values (7, 1), (8, 2)")
    for action, flags in [('yes1', (0, 0)), ('no1', (1, 0)), ('no2', (1, 1)), ('yes2', (1, 0))]:
        assert "window.location.href='news.aspx'" in admin.open('title/news.aspx?action=%s&nid=1' % action)
        assert db('select visible, isnew from DB_News where newsid=1') == [flags]
    admin.open('title/news.aspx?action=del&nid=1')
    assert db('select newsid from DB_News') == [(2,)] and db('select newsid from DB_Pronew') == [(2,)]


def test_add_then_edit_news(admin, db):
    db("insert into DB_Newsclass (classid, parentid, classname) values (1, 0, '公司新闻'), (2, 1, '行业动态')")
    admin.open('title/addnews.aspx')
    assert options(admin.page, 'typeid') == ['请选择分类', '|--公司新闻', '|-|--行业动态']
    page = admin.submit('ImageButton1', newsname="It's new", typeid='2', author='Li', updatetime='2026-12-01 10:00', ishot='True', isnew='on')
    [(nid, typeid, hot, new, visible, languages)] = db('select newsid, typeid, ishot, isnew, visible, languages from DB_News')
    assert "window.location.href='addnews.aspx?nid=%d'" % nid in page and (typeid, hot, new, visible, languages) == (2, 1, 1, 1, 1)
    fields = Form(admin.open('title/addnews.aspx?nid=%d' % nid)).fields
    assert (fields['newsname'], fields['typeid'], fields['author'], fields['updatetime'], fields['ishot'], fields['isnew']) == \
        ("It's new", '2', 'Li', '2026-12-01 10:00', 'True', 'on')
    admin.submit('ImageButton1', newsname="It's edited", typeid='1', ishot='False', isnew=None, visible=None, email='a@b.c')
    assert db('select newsname, typeid, ishot, isnew, visible, email, author from DB_News') == [("It's edited", 1, 0, 0, 0, 'a@b.c', 'Li')]


def test_upload_puts_the_saved_file_into_newsfile(admin, db, site):
    admin.open('title/addnews.aspx')
    page = admin.submit('Button1', files={'file1': ('', b'')})
    assert "alert('请选择要上传的文件！')" in page and Form(page).fields['newsfile'] == ''
    page = admin.submit('Button1', files={'file1': ('report.pdf', b'%PDF-1.4 test')})
    path = Form(page).fields['newsfile']
    assert "alert('文件上传成功！')" in page and re.fullmatch(r'\.\./\.\./uploadfile/news/\w+\.pdf', path)
    assert (site / 'uploadfile' / 'news' / path.split('/')[-1]).read_bytes() == b'%PDF-1.4 test'
    admin.submit('ImageButton1', newsname='with file')
    assert db('select newsfile from DB_News') == [(path,)]


def test_news_content_is_saved_and_shown_again(admin, db):
    db("insert into DB_News (newsid, newsname) values (3, 'a')")
    content = "<p>It's <b>bold</b> &amp; new</p>"
    admin.open('title/addnews02.aspx?nid=3')
    assert "addnews02.aspx?nid=3'" in admin.submit('ImageButton1', FCKeditor1=content)
    assert db('select newscontent from DB_News') == [(content,)]
    assert Form(admin.open('title/addnews02.aspx?nid=3')).fields['FCKeditor1'] == content


def test_related_products_found_moved_and_saved(admin, db):
    db("insert into DB_News (newsid, newsname) values (1, 'a')")
    db("insert into DB_Productclass (classid, classname) values (1, '手机'), (2, '电脑')")
    db("insert into DB_Pinpai (pinpaiid, pinpainame) values (1, '华为'), (2, '联想')")
    db("insert into DB_Shoppro (proid, proname, procode, typeid, propinpai, visible) values "
       "(1, 'Mate', 'M1', 1, 1, 1), (2, 'ThinkPad', 'T1', 2, 2, 1), (3, 'Yoga', 'Y1', 2, 1, 1), (4, 'Old', 'M2', 1, 1, 0)")
    admin.open('title/addnews03.aspx?nid=1')
    assert options(admin.page, 'typeid') == ['所有分类', '|--手机', '|--电脑'] and options(admin.page, 'propinpai') == ['所有品牌', '华为', '联想']
    admin.submit('ImageButton2', typeid='1')
    assert options(admin.page, 'lbLeft') == ['Mate']
    admin.submit('ImageButton2', typeid='0', propinpai='2')
    assert options(admin.page, 'lbLeft') == ['Mate', 'ThinkPad']
    admin.submit('ImageButton2', propinpai='0', keyname='Y1')
    assert options(admin.page, 'lbLeft') == ['Mate', 'ThinkPad', 'Yoga']
    admin.submit('btnToRight', lbLeft='1')
    admin.submit('btnToAllRight', lbLeft='3')
    assert options(admin.page, 'lbRight') == ['Mate', 'Yoga']
    assert "addnews03.aspx?nid=1'" in admin.submit('ImageButton1')
    assert db('select proid from DB_Pronew where newsid=1 order by proid') == [(1,), (3,)]
    admin.open('title/addnews03.aspx?nid=1')
    assert options(admin.page, 'lbRight') == ['Mate', 'Yoga']
    admin.submit('btnToLeft', lbRight='1')
    assert options(admin.page, 'lbRight') == ['Yoga']
    admin.submit('ImageButton1')
    assert db('select proid from DB_Pronew where newsid=1') == [(3,)]
