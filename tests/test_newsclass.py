import re

from conftest import Form
from test_news import options


def tree(db):
    db("insert into DB_Newsclass (classid, parentid, classname, amount, system, classlink) values "
       "(1, 0, '产品', 1, 0, ''), (2, 1, '手机', 1, 0, ''), (3, 2, '华为手机', 0, 0, 'http://a/'), (4, 0, '公告', 0, 1, '')")


def test_news_class_tree_is_nested_and_orders_of_ticked_classes_are_updated(admin, db):
    tree(db)
    page = admin.open('title/newsclass.aspx')
    nested = re.search(r"open_menu\(tr_1\);'>产品.*<tr id='tr_1'.*&nbsp;&nbsp;\|--<a href='javascript:open_menu\(tr_2\);'>手机"
                       r".*<tr id='tr_2'.*&nbsp;&nbsp;&nbsp;&nbsp;\|--<a href='addnewsclass.aspx\?cid=3&lan=cn'>华为手机</a>", page, re.S)
    assert nested and page.index('华为手机') < page.index('公告')
    assert 'action=del&amp;cid=3' in page and 'action=del&amp;cid=4' not in page and 'action=noo' not in page
    page = admin.submit('ImageButton1', chk=['2', '3'], order_1='9', order_2='5', order_3='7')
    assert '更新成功' in page and db('select classorder from DB_Newsclass order by classid') == [(0,), (5,), (7,), (0,)]


def test_news_class_actions(admin, db):
    tree(db)
    db("insert into DB_News (newsid, typeid, newsname) values (1, 1, 'a'), (2, 2, 'b'), (3, 3, 'c'), (4, 4, 'd')")
    for action, column, value in [('yess', 'visible', 0), ('noo', 'visible', 1), ('no', 'ishead', 1), ('yes', 'ishead', 0)]:
        assert "window.location.href='newsclass.aspx'" in admin.open('title/newsclass.aspx?action=%s&cid=3' % action)
        assert db('select %s from DB_Newsclass where classid=3' % column) == [(value,)]
    assert "addnewsclass.aspx?cid=2'" in admin.open('title/newsclass.aspx?action=no&cid=2')
    assert db('select ishead from DB_Newsclass where classid=2') == [(1,)]
    admin.open('title/newsclass.aspx?action=del&cid=2')
    assert db('select classid from DB_Newsclass') == [(1,), (4,)] and db('select newsid from DB_News') == [(1,), (4,)]


def test_add_and_edit_news_class_keeps_parents_amounts(admin, db):
    tree(db)
    assert options(admin.open('title/addnewsclass.aspx?cid=2'), 'typeid') == ['顶级分类', '|--产品', '|--公告']
    admin.open('title/addnewsclass.aspx')
    assert options(admin.page, 'typeid') == ['顶级分类', '|--产品', '|-|--手机', '|-|-|--华为手机', '|--公告']
    assert "newsclass.aspx'" in admin.submit('ImageButton1', typeid='1', classname="It's", classorder='3', FCKeditor1='<p>about</p>')
    [(cid, parent, order, visible, languages, content)] = db(
        "select classid, parentid, classorder, visible, languages, classcontent from DB_Newsclass where classname=?", "It's")
    assert (parent, order, visible, languages, content) == (1, 3, 1, 1, '<p>about</p>')
    assert db('select amount from DB_Newsclass where classid=1') == [(2,)]
    fields = Form(admin.open('title/addnewsclass.aspx?cid=%d' % cid)).fields
    assert (fields['typeid'], fields['classname'], fields['classorder'], fields['FCKeditor1']) == ('1', "It's", '3', '<p>about</p>')
    page = admin.submit('ImageButton1', CheckBox2='on', classlink='')
    assert "alert('链接地址不能不空！')" in page and db('select ishead from DB_Newsclass where classid=?', cid) == [(0,)]
    admin.open('title/addnewsclass.aspx?cid=%d' % cid)
    admin.submit('ImageButton1', typeid='4', classname='Parts', CheckBox2='on', classlink='/parts.aspx')
    assert db('select parentid, classname, ishead, classlink from DB_Newsclass where classid=?', cid) == [(4, 'Parts', 1, '/parts.aspx')]
    assert db('select amount from DB_Newsclass where classid in (1, 4) order by classid') == [(1,), (1,)]
