from conftest import Browser

PAGES = ['news', 'addnews', 'addnews02', 'addnews03', 'newsclass', 'addnewsclass', 'vote', 'vote_add']


def test_login_refuses_empty_and_wrong_input_and_guards_every_page(db):
    browser = Browser()
    for page in PAGES:
        assert "window.top.location.href='../login.aspx'" in browser.open('title/%s.aspx' % page)
    for name, password in [('', ''), ('admin', 'wrong'), ('someone', 'admin888')]:
        browser.open('login.aspx')
        page = browser.submit('ImageButton1', adminname=name, password=password)
        assert "alert('用户名或密码错误！')" in page and 'id="adminname"' in page
    assert 'login.aspx' in browser.open('title/news.aspx')
    browser.open('login.aspx')
    browser.submit('ImageButton1', adminname='admin', password='admin888')
    assert browser.url.endswith('/priretra/title/news.aspx') and 'ddlCurrentPage' in browser.page
    for page in PAGES:
        assert 'login.aspx' not in browser.open('title/%s.aspx' % page)
