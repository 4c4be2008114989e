"""Starts the site as `make start` does, on a copy of the web root with a fresh database, and drives it as a browser would."""
import html.parser
import os
import shutil
import signal
import sqlite3
import subprocess
import time

import pytest
import requests

HERE = os.path.dirname(os.path.abspath(__file__))
SRC = os.path.join(HERE, '..', 'src')
PORT = 8181
BASE = 'http://127.0.0.1:%d/priretra/' % PORT


class Form(html.parser.HTMLParser):
    """The fields a browser posts for the page's form, without the buttons."""

    def __init__(self, page):
        super().__init__()
        self.fields, self.select, self.textarea = {}, None, None
        self.feed(page)

    def handle_starttag(self, tag, attrs):
        a = dict(attrs)
        name, kind = a.get('name'), a.get('type', 'text')
        if tag == 'input' and name and (kind in ('text', 'hidden', 'password') or kind in ('checkbox', 'radio') and 'checked' in a):
            self.fields[name] = a.get('value', 'on' if kind in ('checkbox', 'radio') else '')
        elif tag == 'select':
            self.select = name
            if 'size' not in a:  # a drop-down list posts its first item when none is selected
                self.fields[name] = None
        elif tag == 'option' and self.select and ('selected' in a or self.fields.get(self.select, '') is None):
            self.fields[self.select] = a['value']
        elif tag == 'textarea':
            self.textarea = name
            self.fields[name] = ''

    def handle_endtag(self, tag):
        if tag == 'select':
            self.select = None
        elif tag == 'textarea':
            self.textarea = None

    def handle_data(self, data):
        if self.textarea:
            self.fields[self.textarea] += data


class Browser:
    def __init__(self):
        self.http = requests.Session()

    def open(self, path):
        response = self.http.get(BASE + path)
        response.encoding = 'utf-8'
        self.url, self.page = response.url, response.text
        return self.page

    def submit(self, click=None, target='', files=None, **fields):
        """Posts the open page's form back: click is an ImageButton's or Button's name, target a LinkButton's or list's."""
        data = Form(self.page).fields
        data.update(fields, __EVENTTARGET=target, __EVENTARGUMENT='')
        if click and click.startswith('ImageButton'):
            data.update({click + '.x': '5', click + '.y': '5'})
        elif click:
            data[click] = 'x'
        response = self.http.post(self.url, data=data, files=files)
        response.encoding = 'utf-8'
        self.url, self.page = response.url, response.text
        return self.page


@pytest.fixture(scope='session')
def site(tmp_path_factory):
    root = tmp_path_factory.mktemp('site') / 'src'
    shutil.copytree(SRC, root, ignore=shutil.ignore_patterns('*.db', 'uploadfile'))
    with sqlite3.connect(root / 'App_Data' / 'site.db') as db:
        db.executescript(open(os.path.join(SRC, 'App_Data', 'schema.sql')).read())
    server = subprocess.Popen(['sh', os.path.join(HERE, '..', 'conf', 'start.sh'), str(root), str(PORT), str(PORT + 1000)],
                              start_new_session=True, stdout=subprocess.DEVNULL)
    for _ in range(120):
        try:
            if requests.get(BASE + 'login.aspx').status_code == 200:
                break
        except requests.ConnectionError:
            pass
        time.sleep(1)
    yield root
    os.killpg(server.pid, signal.SIGTERM)
    server.wait()


@pytest.fixture
def db(site):
    """The site's database, emptied; sql(statement, *values) runs a statement and returns its rows."""
    connection = sqlite3.connect(site / 'App_Data' / 'site.db', isolation_level=None)
    for (table,) in connection.execute("select name from sqlite_master where type='table' and name like 'DB_%'").fetchall():
        connection.execute('delete from ' + table)
    yield lambda statement, *values: connection.execute(statement, values).fetchall()
    connection.close()


@pytest.fixture
def admin(db):
    browser = Browser()
    browser.open('login.aspx')
    browser.submit('ImageButton1', adminname='admin', password='admin888')
    return browser
